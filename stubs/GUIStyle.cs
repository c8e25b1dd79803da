// Stand-in for Unity's GUIStyle: the text stand-in draws every style alike.
namespace UnityEngine
{
    public class GUIStyle
    {
    }
}
