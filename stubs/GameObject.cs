// Stand-in for Unity's GameObject: holds components; every new one joins the scene that the player loop runs.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        /// <summary>
        /// Awake waits for Player.LoadScene here; Unity calls Awake during AddComponent on an
        /// active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }
    }
}
