// Stand-in for Unity's ScriptableObject: a settings asset, filled from its file by Resources.Load.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
