// The start: plays the Unity engine's part for Ads, and no more.
using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Engine
{
    // Gets the ad manager and runs Start as a coroutine, advancing the time by each wait instead of waiting.
    public static Ads Start()
    {
        Ads ads = Ads.Instance;
        long finished = ThreadPool.CompletedWorkItemCount;
        IEnumerator start = (IEnumerator)typeof(Ads).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ads, null);
        while (start.MoveNext())
            if (start.Current is WaitForSeconds wait)
                Time.timeSinceLevelLoad += wait.seconds;
        // The config fetch ends on a worker thread: frames pass until it has, 2 s at most.
        SpinWait.SpinUntil(() => ThreadPool.CompletedWorkItemCount > finished && ThreadPool.PendingWorkItemCount == 0, 2000);
        return ads;
    }

    static void Main(string[] calls)
    {
        Ads ads = Start();
        foreach (string call in calls)
        {
            object value = typeof(Ads).GetMethod(call).Invoke(ads, null);
            if (value != null) Console.WriteLine(call + ": " + value);
        }
    }
}
