// Stand-in for the AdColony rewarded video plugin: no video is ready unless a test sets
// videoReady itself; StartVideo prints the call.
using System;

public class MINEVELAdcolony
{
    public static MINEVELAdcolony SP = new MINEVELAdcolony();
    public bool videoReady;

    public bool HaveVideo()
    {
        return videoReady;
    }

    public void StartVideo()
    {
        Console.WriteLine("Adcolony StartVideo");
    }
}
