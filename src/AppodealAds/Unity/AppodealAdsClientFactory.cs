/*
 * Always returns the Android Appodeal client as the ads client.
 */
namespace AppodealAds.Unity
{
    using AppodealAds.Unity.Android;
    using AppodealAds.Unity.Common;

    internal class AppodealAdsClientFactory
    {
        internal static IAppodealAdsClient GetAppodealAdsClient()
        {
            return new AndroidAppodealClient();
        }
    }
}
