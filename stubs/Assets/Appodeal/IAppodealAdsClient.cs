// Stand-in of the Appodeal ad SDK's client interface: the calls the game makes.
namespace AppodealAds.Unity.Common
{
    public interface IAppodealAdsClient
    {
        void cache(int adTypes);
        bool isLoaded(int adTypes);
        bool show(int adTypes);
        void hide(int adTypes);
        void setRewardedVideoCallbacks(IRewardedVideoAdListener listener);
    }
}
