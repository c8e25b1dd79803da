// Stand-in for the Etcetera plugin's Android in-app web view: prints the page it would show.
using System;

public class EtceteraAndroid
{
    public static void showCustomWebView(string url, bool disableTitle, bool disableBackButton)
    {
        Console.WriteLine("EtceteraAndroid showCustomWebView " + url);
    }
}
