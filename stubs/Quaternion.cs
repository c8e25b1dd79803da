// Stand-in for Unity's Quaternion: the GUI only ever uses no rotation.
namespace UnityEngine
{
    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }
}
