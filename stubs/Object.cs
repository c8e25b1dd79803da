// Stand-in for Unity's Object (the engine is not here): the base of everything with a name.
namespace UnityEngine
{
    public class Object
    {
        public string name;
    }
}
