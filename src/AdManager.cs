/*
 * Static ad helpers built on the Google Mobile Ads library. Each request makes a new bottom banner
 * or interstitial, loads it with a plain request and stores it in a static field, replacing any
 * earlier one. The interstitial is only loaded here, never shown. PlayHaven content is requested
 * by placement name.
 */
using GoogleMobileAds.Api;

public class AdManager
{
    public static BannerView bannerView;
    private static InterstitialAd interstitial;

    public static void RequestAdmobBanner()
    {
        bannerView = new BannerView("YOUR_ADMOB_BANNER_ID", AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest());
    }

    public static void RequestAdMobInterstitial()
    {
        interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");
        interstitial.LoadAd(new AdRequest());
    }

    // PlayHaven content for a placement such as "game_launch".
    public static void ShowPHContent(string placement)
    {
        PlayHaven.RequestContent(placement);
    }
}
