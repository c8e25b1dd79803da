// Stand-in for Unity's TextAsset: a text file from Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }
}
