// Stand-in for Unity's Camera: main is the scene's first camera.
namespace UnityEngine
{
    public class Camera : Component
    {
        /// <summary>
        /// Any camera counts here, unlike Unity, which needs the MainCamera tag.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in Player.objects)
                {
                    Camera camera = gameObject.GetComponent<Camera>();
                    if (camera != null)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }
}
