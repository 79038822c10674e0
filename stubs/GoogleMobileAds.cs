// Stand-in for Google Mobile Ads (AdMob), which can't be reached here: an ad network that fills every request
// at once. A banner shows when loaded and goes when destroyed; an interstitial is loaded, shown once, used up.
namespace GoogleMobileAds.Api
{
    public enum AdSize { Banner, MediumRectangle }
    public enum AdPosition { TopLeft, Center }
    public class RewardedAd { }

    public static class MobileAds
    {
        public static void SetiOSAppPauseOnBackground(bool pause) { }
        public static void Initialize(string appId) => UnityEngine.Debug.Log("AdMob: initialised " + appId);
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new();
        }
    }

    public class BannerView(string adUnitId, AdSize adSize, AdPosition position)
    {
        bool shown;

        public void LoadAd(AdRequest request)
        {
            shown = true;
            UnityEngine.Debug.Log($"AdMob: {adSize} banner shown at {position} ({adUnitId})");
        }

        public void Destroy()
        {
            if (shown) UnityEngine.Debug.Log($"AdMob: {adSize} banner removed");
            shown = false;
        }
    }

    public class InterstitialAd(string adUnitId)
    {
        bool loaded;
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Destroy() => loaded = false;

        public void Show()
        {
            if (loaded) UnityEngine.Debug.Log($"AdMob: interstitial shown ({adUnitId})");
            loaded = false;
        }
    }
}
