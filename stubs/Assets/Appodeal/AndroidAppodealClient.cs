// Stand-in of the Appodeal ad SDK's Android client: an ad service not rebuilt here, so it never has an ad loaded.
using UnityEngine;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : IAppodealAdsClient
    {
        public void cache(int adTypes)
        {
            Debug.Log("Appodeal: cache " + adTypes);
        }

        public bool isLoaded(int adTypes)
        {
            Debug.Log("Appodeal: isLoaded " + adTypes + " -> false");
            return false;
        }

        public bool show(int adTypes)
        {
            Debug.Log("Appodeal: show " + adTypes + " -> no ad loaded");
            return false;
        }

        public void hide(int adTypes)
        {
            Debug.Log("Appodeal: hide " + adTypes);
        }

        public void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            Debug.Log("Appodeal: rewarded video callbacks set");
        }
    }
}
