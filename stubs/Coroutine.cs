// Stand-in for Unity's Coroutine: steps an IEnumerator once a frame; yield return null waits a
// frame, WaitForSeconds waits its time and a nested IEnumerator runs to its end first.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Coroutine
    {
        Stack<IEnumerator> routines = new Stack<IEnumerator>();
        float resumeAt;

        public Coroutine(IEnumerator routine)
        {
            routines.Push(routine);
        }

        public bool finished
        {
            get { return routines.Count == 0; }
        }

        public void Step()
        {
            if (Time.time < resumeAt)
            {
                return;
            }
            while (routines.Count > 0)
            {
                IEnumerator routine = routines.Peek();
                if (!routine.MoveNext())
                {
                    routines.Pop();
                }
                else if (routine.Current is IEnumerator)
                {
                    routines.Push((IEnumerator)routine.Current);
                }
                else
                {
                    if (routine.Current is WaitForSeconds)
                    {
                        resumeAt = Time.time + ((WaitForSeconds)routine.Current).seconds;
                    }
                    return;
                }
            }
        }
    }
}
