// Stand-in for the Unity Ads plugin: no ads are served here; an ad shown is one line on standard output.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isSupported = true, allowPrecache, hasAd = true;
        static bool initialised;

        public static void Initialize(string appId, bool testMode)
        {
            initialised = true;
            Console.WriteLine("Unity Ads: initialised " + appId);
        }

        public static bool isReady(string zone = null) => initialised && isSupported && hasAd;
        public static void Show(string zone = null) => Console.WriteLine("Unity Ads: shows " + (zone ?? "the default zone"));
    }
}
