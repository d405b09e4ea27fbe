// Stand-in for the Chartboost plugin: no ads are served here; an ad shown is one line on standard output.
using System;

namespace ChartboostSDK
{
    public enum CBLocation { Default, HomeScreen }

    public static class Chartboost
    {
        public static void cacheMoreApps(CBLocation location) => Console.WriteLine("Chartboost: caches more apps at " + location);
        public static void showInterstitial(CBLocation location) => Console.WriteLine("Chartboost: shows an interstitial at " + location);
    }
}
