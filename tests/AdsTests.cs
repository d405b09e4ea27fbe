/*
 * Drives Ads through Engine.Start against the stubs and checks the lines their calls write to
 * standard output. The constructor resets the static state that the stubs and Ads share, so each
 * test begins alike. Output clears the capture, runs the given calls and returns only the lines
 * they wrote. Config fetches end on a worker thread, so tests of remote settings poll with a
 * timeout.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// One class, so that its tests, which share static state, never run in parallel.
public class AdsTests
{
    /// <summary>
    /// Receives all console output once the constructor redirects it. xUnit builds a new instance,
    /// and so a new writer, for each test.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    // Each test starts from an empty scene, no handlers, an ad in every network and no remote config.
    public AdsTests()
    {
        EmptyScene();
        // Clears every event handler. The loop also reaches Playhaven.hasAd, so the network flags
        // must be set after it.
        foreach (FieldInfo field in typeof(AdMobAndroidManager).GetFields().Concat(typeof(Playhaven).GetFields()))
            field.SetValue(null, null);
        Ads.counter = 0;
        Time.timeSinceLevelLoad = 0;
        Advertisement.isSupported = Advertisement.hasAd = AdMobAndroid.hasAd = Playhaven.hasAd = true;
        Environment.SetEnvironmentVariable("PARSE_CONFIG", null);
        Console.SetOut(output);
    }

    static void EmptyScene()
    {
        typeof(Ads).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        ((IList)typeof(UnityEngine.Object).GetField("created", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
    }

    /// <summary>
    /// Example: if calls writes "a" and then "b", the capture holds each followed by the platform
    /// newline, and two lines come back.
    /// </summary>
    string[] Output(Action calls)
    {
        output.GetStringBuilder().Clear();
        calls();
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void InstanceIsTheSceneOneOrANewAdmanager()
    {
        Ads inScene = new GameObject("Player").AddComponent<Ads>();
        Assert.Same(inScene, Ads.Instance);
        // Instance is expected to rename the found component's GameObject to Admanager and keep
        // returning that object.
        Assert.Equal("Admanager", inScene.gameObject.name);
        Assert.Same(inScene, Ads.Instance);

        EmptyScene();
        Ads created = Ads.Instance;
        Assert.NotSame(inScene, created);
        Assert.Equal("Admanager", created.gameObject.name);
    }

    [Fact]
    public void StartSetsUpTheNetworksOrTimesOutWithoutUnityAds()
    {
        string[] lines = Output(() => Engine.Start());
        Assert.Contains(lines, line => line.Contains(".sendNotification(") && line.EndsWith(", 172800)"));
        Assert.Contains("AdMob: creates smartBanner YOUR_ADMOB_ANDROID_BANNER_ID at BottomCenter", lines);
        Assert.Contains("Unity Ads: initialised YOUR_UNITY_ADS_ANDROID_ID", lines);
        Assert.DoesNotContain(lines, line => line.StartsWith("Warning"));

        Advertisement.isSupported = false;
        Assert.Contains(Output(() => Engine.Start()), line => line.StartsWith("Warning: Unity Ads failed to initialize"));
        // Time is not reset between the two starts, so 16 counts the waits of both runs.
        Assert.Equal(16, Time.timeSinceLevelLoad);
    }

    [Fact]
    public void ReviewRewardFollowsTheRemoteConfigAndIsOnWhenTheFetchFails()
    {
        string config = Path.GetTempFileName();
        File.WriteAllText(config, "{ \"EnableRewardReview\": false }");
        Environment.SetEnvironmentVariable("PARSE_CONFIG", config);
        Ads ads = Engine.Start();
        // The fetch can end after Start's own wait, so the flag is polled for up to 5 s.
        Assert.True(SpinWait.SpinUntil(() => !ads.is_EnableReviewReward(), 5000));

        File.Delete(config);
        Engine.Start();
        // The first ads object is still the one Instance returns, since the scene was not emptied.
        // The deleted file makes the fetch fault.
        Assert.True(SpinWait.SpinUntil(ads.is_EnableReviewReward, 5000));
    }

    [Fact]
    public void InterstitialsRequestAdMobThenAlternateUnityAndPlayHaven()
    {
        Ads ads = Engine.Start();
        // Combined delegates run in order, so this makes three showInterstitial calls.
        string[] lines = Output((Action)ads.showInterstitial + ads.showInterstitial + ads.showInterstitial);
        Assert.Equal(3, lines.Count(line => line == "AdMob: requests interstitial YOUR_ADMOB_ANDROID_INTERSTITIAL_ID"));
        Assert.Equal(new[] { "Unity Ads: shows the default zone", "PlayHaven: shows content at main_menu", "Unity Ads: shows the default zone" },
            lines.Where(line => line.Contains(": shows")));
    }

    [Fact]
    public void UnityShowsItsZonesWhenReadyElseChartboostOrNothing()
    {
        Ads ads = Engine.Start();
        Action calls = (Action)ads.showUnity + ads.showUnityRewardVideo;
        Assert.Equal(new[] { "Unity Ads: shows the default zone", "Unity Ads: shows rewardedVideoZone" }, Output(calls));

        Advertisement.hasAd = false;
        // Both calls together write one line: showUnity falls back to Chartboost, while the reward
        // video shows nothing.
        Assert.Equal(new[] { "Chartboost: shows an interstitial at HomeScreen" }, Output(calls));
    }

    [Fact]
    public void PlayHavenWithoutContentFallsBackToChartboost()
    {
        Ads ads = Engine.Start();
        Playhaven.hasAd = false;
        // Last, since PlayHaven's "no content at" line comes first.
        Assert.Equal("Chartboost: shows an interstitial at Default", Output(ads.showPlayhaven).Last());
    }

    [Fact]
    public void AdMobDisplaysALoadedInterstitialElseFallsBackToChartboost()
    {
        Ads ads = Engine.Start();
        Assert.Contains("AdMob: displays the interstitial", Output(ads.showAdmob));

        AdMobAndroid.hasAd = false;
        // Last, since the interstitial request line comes first.
        Assert.Equal("Chartboost: shows an interstitial at Default", Output(ads.showAdmob).Last());
    }
}
