// Stand-in for Unity's Rect; prints as "x,y widthxheight" in whole screen units.
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return System.Math.Round(x) + "," + System.Math.Round(y) + " " + System.Math.Round(width) + "x" + System.Math.Round(height);
        }
    }
}
