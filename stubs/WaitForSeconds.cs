// Stand-in for Unity's WaitForSeconds: a coroutine that yields it waits this many seconds of game time.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
