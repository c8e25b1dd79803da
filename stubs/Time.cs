// Stand-in for Unity's Time: Player advances it by a fixed step a frame, so runs repeat exactly.
namespace UnityEngine
{
    public class Time
    {
        public static float time;
        public static float realtimeSinceStartup;
        public static float timeScale = 1;

        public static float deltaTime
        {
            get { return Player.frameTime * timeScale; }
        }
    }
}
