// Stand-in for the ad plug-in (Prime31 namespace): shows no ad; records the banner shown or
// hidden and the interstitials requested and shown, as GameMain_Scr asks.
namespace Prime31
{
    public static class AdMob
    {
        public static bool bannerShown { get; private set; }
        public static int bannerRequests { get; private set; }
        public static int interstitialRequests { get; private set; }
        public static int interstitialsShown { get; private set; }
        static bool interstitialLoaded;

        public static void CreateBanner() { bannerShown = true; bannerRequests++; }
        public static void HideBanner() { bannerShown = false; }
        public static void RequestInterstitial() { interstitialRequests++; interstitialLoaded = true; }

        /// <summary>Shows the interstitial that was requested, if one was.</summary>
        public static void DisplayInterstitial()
        {
            if (!interstitialLoaded) return;
            interstitialLoaded = false;
            interstitialsShown++;
        }

        public static void Reset()
        {
            bannerShown = interstitialLoaded = false;
            bannerRequests = interstitialRequests = interstitialsShown = 0;
        }
    }
}
