/*
 * Lazily creates one ad client through the Appodeal factory and reuses it for every call. Banners
 * show and hide at the bottom position, interstitials are cached first, and ShowIfLoaded checks
 * isLoaded before showing any type.
 */
using UnityEngine;
using AppodealAds.Unity.Common;

/// <summary>
/// Every ad goes through the one client the factory creates; interstitials and rewarded videos
/// show only when loaded.
/// </summary>
public class AdsManagerZ : MonoBehaviour
{
    /// <summary>
    /// The type values are passed unchanged to the client's show, hide, cache and isLoaded calls.
    /// </summary>
    public const int INTERSTITIAL = 3;
    public const int BANNER_BOTTOM = 8;
    public const int REWARDED_VIDEO = 128;

    static IAppodealAdsClient client;

    public static IAppodealAdsClient Client()
    {
        if (client == null)
        {
            client = AppodealAds.Unity.AppodealAdsClientFactory.GetAppodealAdsClient();
        }
        return client;
    }

    public static void ShowBanner()
    {
        Client().show(BANNER_BOTTOM);
    }

    public static void HideBanner()
    {
        Client().hide(BANNER_BOTTOM);
    }

    public static void loadInterstitialGpEnd()
    {
        Client().cache(INTERSTITIAL);
    }

    public static void showInterstitialGpEnd()
    {
        ShowIfLoaded(INTERSTITIAL);
    }

    /// <summary>
    /// Does the same as showInterstitialGpEnd.
    /// </summary>
    public static void showAdSelectionId()
    {
        ShowIfLoaded(INTERSTITIAL);
    }

    public static void ShowIfLoaded(int adType)
    {
        if (Client().isLoaded(adType))
        {
            Client().show(adType);
        }
    }
}
