// Stand-in for the AdmobAds banner and interstitial manager: each call prints what it would show or
// remove.
using System;

namespace AdmobAds
{
    public static class Ads
    {
        static void Print(string what)
        {
            // Every call only prints; no ad is requested or shown.
            Console.WriteLine("[Ads] " + what);
        }

        public static void ShowTopSmartBanner() => Print("top smart banner shown");

        public static void RemoveTopSmartBanner() => Print("top smart banner removed");

        public static void ShowTopSmallBanner() => Print("top small banner shown");

        public static void RemoveTopSmallBanner() => Print("top small banner removed");

        public static void ShowBottomSmallBanner() => Print("bottom small banner shown");

        public static void RemoveBottomSmallBanner() => Print("bottom small banner removed");

        public static void RemoveBottomSmartBanner() => Print("bottom smart banner removed");

        public static void ShowTopLargePortraitBanner() => Print("top large portrait banner shown");

        public static void RemoveTopLargePortraitBanner() => Print("top large portrait banner removed");

        public static void ShowInterstitial() => Print("interstitial shown");
    }
}
