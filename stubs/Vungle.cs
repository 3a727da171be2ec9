// Stand-in for the Vungle video-ad SDK: an inventory of videos, one by default, that playAd takes
// from; a video is available after init while the inventory is not empty.
using System;

public static class Vungle
{
    public static int inventory = 1;
    private static bool initialized;

    public static void init(string androidAppId, string iosAppId) => initialized = true;

    public static bool isAdvertAvailable() => initialized && inventory > 0;

    public static void playAd(bool incentivized, string user, int orientation)
    {
        inventory--;
        Console.WriteLine("Video ad played");
    }
}
