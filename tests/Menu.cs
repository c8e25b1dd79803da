using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Runs the menu scene as the start does, with its own PlayerPrefs file ("key value" lines) and
/// its printed output kept.
/// </summary>
public class Menu
{
    public StringWriter output = new StringWriter();

    public Menu(string prefs = "", RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, prefs.Replace(' ', '\t'));
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
        Application.platform = platform;
        Console.SetOut(output);
        Player.LoadScene(Program.BuildScene);
        Frames(Program.framesPerCommand);
    }

    public string Screen
    {
        get { return string.Join("\n", Player.screen); }
    }

    public void Frames(int count)
    {
        for (int frame = 0; frame < count; frame++)
        {
            Player.Frame();
        }
    }

    /// <summary>
    /// Clicks the middle of the index'th button or toggle drawn with this text, then runs frames.
    /// </summary>
    public void Click(string text, int index = 0, int frames = Program.framesPerCommand)
    {
        Match control = Regex.Matches(Screen, "(Button|Toggle \\w+) \"" + Regex.Escape(text) + "\" at (\\d+),(\\d+) (\\d+)x(\\d+)")[index];
        Func<int, float> number = group => float.Parse(control.Groups[group].Value);
        Player.Click(number(2) + number(4) / 2, number(3) + number(5) / 2);
        Frames(frames);
    }

    public static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key, -1);
    }
}
