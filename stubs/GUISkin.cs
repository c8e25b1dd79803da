// Stand-in for Unity's GUISkin: the styles the menu draws with.
namespace UnityEngine
{
    public class GUISkin
    {
        public GUIStyle box = new GUIStyle();
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle window = new GUIStyle();
    }
}
