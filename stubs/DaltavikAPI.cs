// Stand-in for a game portal's API (its more-games ads): prints the call.
using System;

public class DaltavikAPI
{
    public static DaltavikAPI SP = new DaltavikAPI();

    public DaltavikAPI instance
    {
        get { return this; }
    }

    public void AdsShowMoreGames()
    {
        Console.WriteLine("DaltavikAPI AdsShowMoreGames");
    }
}
