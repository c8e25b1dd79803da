// Stand-in for Unity's MonoBehaviour: a script; the player loop calls its Awake, Start and OnGUI.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            Player.coroutines.Add(coroutine);
            // As in Unity, the routine runs up to its first yield at once.
            coroutine.Step();
            return coroutine;
        }
    }
}
