// Stand-in for the Vungle video-ad SDK: an inventory of videos, one by default, that playAd takes
// from; a video is available after init while the inventory is not empty. A played video ends
// watched to its end unless a test says it is closed early.
using System;

public class AdFinishedEventArgs
{
    public bool IsCompletedView { get; set; }
}

public static class Vungle
{
    public static int inventory = 1;
    public static bool watchedToEnd = true;
    private static bool initialized;

    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

    public static void init(string androidAppId, string iosAppId) => initialized = true;

    public static bool isAdvertAvailable() => initialized && inventory > 0;

    public static void playAd(bool incentivized, string user, int orientation)
    {
        inventory--;
        Console.WriteLine("Video ad played");
        onAdFinishedEvent?.Invoke(new AdFinishedEventArgs { IsCompletedView = watchedToEnd });
    }
}
