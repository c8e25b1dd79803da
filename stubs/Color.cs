// Stand-in for Unity's Color; prints as RRGGBBAA.
namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }

        /// <summary>
        /// Prints hex RRGGBBAA, unlike Unity, whose Color prints as RGBA(r, g, b, a).
        /// </summary>
        public override string ToString()
        {
            return Hex(r) + Hex(g) + Hex(b) + Hex(a);
        }

        static string Hex(float value)
        {
            return ((int)System.Math.Round(value * 255)).ToString("X2");
        }
    }
}
