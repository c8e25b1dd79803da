// Stand-in for the Flurry analytics plugin (Android): prints each call instead of reporting it.
using System;

public class FlurryAndroid
{
    public static void onStartSession(string apiKey, bool initializeInMobi, bool enableTestAds)
    {
        Console.WriteLine("Flurry onStartSession " + apiKey);
    }

    public static void logEvent(string eventName, bool isTimed)
    {
        Console.WriteLine("Flurry logEvent " + eventName);
    }

    public static void endTimedEvent(string eventName)
    {
        Console.WriteLine("Flurry endTimedEvent " + eventName);
    }
}
