// Stand-in for Unity's Mathf.
namespace UnityEngine
{
    public class Mathf
    {
        public static float Floor(float f)
        {
            return (float)System.Math.Floor(f);
        }
    }
}
