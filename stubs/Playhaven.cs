// Stand-in for the PlayHaven plugin: no content is served here; content shown is one line on standard output.
using System;

public static class Playhaven
{
    public static bool hasAd = true;
    public static Action<string, string> contentRequestFailedEvent;

    public static void init(string token, string secret, object options) => Console.WriteLine("PlayHaven: started with " + token);

    public static void sendContentRequest(string placement, bool showOverlay, bool rewards, object listener)
    {
        Console.WriteLine("PlayHaven: " + (hasAd ? "shows content at " : "no content at ") + placement);
        if (!hasAd) contentRequestFailedEvent?.Invoke(placement, "no content to give");
    }
}
