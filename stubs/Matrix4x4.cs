// Stand-in for Unity's Matrix4x4: the scale and translation that GUI.matrix applies (no rotation).
namespace UnityEngine
{
    public struct Matrix4x4
    {
        public float m00, m11, m03, m13;

        public static Matrix4x4 identity
        {
            get { return TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1)); }
        }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Matrix4x4 m = new Matrix4x4();
            m.m00 = s.x;
            m.m11 = s.y;
            m.m03 = pos.x;
            m.m13 = pos.y;
            return m;
        }
    }
}
