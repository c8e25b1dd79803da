// Stand-in for Unity's Texture: only its name and size, as the GUI is drawn as text.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }
}
