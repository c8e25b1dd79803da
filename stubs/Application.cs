// Stand-in for Unity's Application: the platform is chosen by the start (default: a Windows
// player); every level is in the build, as the levels themselves are not here, so loading one
// prints it; opening a URL or running page JavaScript prints it; Quit ends the player loop.
using System;

namespace UnityEngine
{
    public class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;

        public static bool CanStreamedLevelBeLoaded(int levelIndex)
        {
            return true;
        }

        public static float GetStreamProgressForLevel(int levelIndex)
        {
            return 1;
        }

        public static void LoadLevel(int index)
        {
            Console.WriteLine("LoadLevel " + index);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void ExternalEval(string script)
        {
            Console.WriteLine("ExternalEval " + script);
        }

        public static void Quit()
        {
            Console.WriteLine("Quit");
            Player.quit = true;
        }
    }
}
