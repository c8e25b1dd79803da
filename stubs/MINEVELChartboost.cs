// Stand-in for the Chartboost interstitial ads plugin: prints the poll and shows no ad.
using System;

public class MINEVELChartboost
{
    public enum ChartBoostLocation { MainMenu }

    public static bool PollChartBoost(ChartBoostLocation location)
    {
        Console.WriteLine("Chartboost PollChartBoost " + location);
        return false;
    }
}
