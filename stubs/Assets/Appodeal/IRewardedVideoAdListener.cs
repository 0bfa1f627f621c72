// Stand-in of the Appodeal ad SDK's rewarded video listener: the SDK calls it when a video is watched to the end.
namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoFinished(double amount, string name);
    }
}
