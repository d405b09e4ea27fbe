// Stand-in for the AdMob Android plugin: no ads are served here; an ad shown is one line on standard output.
using System;

/// <summary>
/// Raises the result event synchronously, before createBanner returns. The AdMob Android plugin
/// raises it later, once its network request ends.
/// </summary>
public enum AdMobAndroidAd { smartBanner }
public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroidManager
{
    public static Action dismissingScreenEvent, leavingApplicationEvent, presentingScreenEvent, receivedAdEvent;
    public static Action interstitialDismissingScreenEvent, interstitialLeavingApplicationEvent, interstitialPresentingScreenEvent, interstitialReceivedAdEvent;
    public static Action<string> failedToReceiveAdEvent, interstitialFailedToReceiveAdEvent;
}

public static class AdMobAndroid
{
    public static bool hasAd = true;

    public static void createBanner(string unitId, AdMobAndroidAd type, AdMobAdPlacement placement)
    {
        Console.WriteLine("AdMob: creates " + type + " " + unitId + " at " + placement);
        if (hasAd) AdMobAndroidManager.receivedAdEvent?.Invoke();
        else AdMobAndroidManager.failedToReceiveAdEvent?.Invoke("no ad to give");
    }

    public static void requestInterstital(string unitId)
    {
        Console.WriteLine("AdMob: requests interstitial " + unitId);
        if (hasAd) AdMobAndroidManager.interstitialReceivedAdEvent?.Invoke();
        else AdMobAndroidManager.interstitialFailedToReceiveAdEvent?.Invoke("no ad to give");
    }

    public static bool isInterstitalReady() => hasAd;

    public static void displayInterstital()
    {
        Console.WriteLine("AdMob: displays the interstitial");
        AdMobAndroidManager.interstitialPresentingScreenEvent?.Invoke();
    }
}
