// Stand-in for Unity's Transform: only the rotation that the menu turns.
namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localEulerAngles;
    }
}
