using UnityEngine;
using AppodealAds.Unity.Common;

public class adsController : MonoBehaviour, IRewardedVideoAdListener
{
    public static adsController instance;

    void Awake()
    {
        instance = this;
        AdsManagerZ.Client().setRewardedVideoCallbacks(this);
    }

    public void showRewardedVideo()
    {
        AdsManagerZ.ShowIfLoaded(AdsManagerZ.REWARDED_VIDEO);
    }

    /// <summary>
    /// Called by the ad SDK when a rewarded video is watched to the end.
    /// </summary>
    public void onRewardedVideoFinished(double amount, string name)
    {
        FindObjectOfType<Garage_setting>().ShowVideoReward();
    }
}
