using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: builds the main-menu scene as the Unity scene holds it and runs the stand-in's
/// player loop. It prints the screen, then reads commands ("click X Y", "quit") and prints the
/// screen again after the frames that follow each one. The first argument, if any, names the
/// platform (a RuntimePlatform value).
/// </summary>
public class Program
{
    public const int framesPerCommand = 30;

    public static void BuildScene()
    {
        new GameObject("Main Camera").AddComponent<Camera>().transform.localEulerAngles = new Vector3(18, -4, 0);
        GUITexture background = new GameObject("Background").AddComponent<GUITexture>();
        new GameObject("Fade").AddComponent<Fade>();
        new GameObject("APIFunctions").AddComponent<APIFunctions>();

        GameObject menuObject = new GameObject("MainMenu");
        menuObject.AddComponent<GUITexture>().texture = Blank("blackFade");
        menuObject.AddComponent<AudioSource>();
        menuObject.AddComponent<Garage>().lockImage = Blank("lockImage");
        MainMenuGUI menu = menuObject.AddComponent<MainMenuGUI>();
        foreach (FieldInfo field in typeof(MainMenuGUI).GetFields())
        {
            if (field.FieldType == typeof(Texture2D))
            {
                field.SetValue(menu, Blank(field.Name));
            }
        }
        menu.skin = new GUISkin();
        menu.nullstyle = new GUIStyle();
        menu.customButton = new GUIStyle();
        menu.bgGUITexture = background;
        menu.clickSound = new AudioClip { name = "clickSound" };
    }

    static Texture2D Blank(string name)
    {
        return new Texture2D(128, 64) { name = name };
    }

    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[0]);
        }
        Player.LoadScene(BuildScene);
        string command = "start";
        while (command != null && !Player.quit)
        {
            string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 3 && words[0] == "click")
            {
                Player.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
            }
            else if (words.Length > 0 && words[0] == "quit")
            {
                break;
            }
            for (int frame = 0; frame < framesPerCommand && !Player.quit; frame++)
            {
                Player.Frame();
            }
            Console.WriteLine("--- screen (1280x840) ---");
            Console.WriteLine(string.Join(Environment.NewLine, Player.screen));
            Console.Write("> ");
            command = Console.ReadLine();
        }
    }
}
