// Stand-in for Unity's Screen: a 1280x840 window, twice the menu's 640x420 canvas.
namespace UnityEngine
{
    public class Screen
    {
        public static int width = 1280;
        public static int height = 840;
        public static bool fullScreen;
    }
}
