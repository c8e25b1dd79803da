// Stand-in for Unity's GUITexture: a texture drawn over the screen; Player lists it each frame.
namespace UnityEngine
{
    public class GUITexture : Component
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = Color.white;
    }
}
