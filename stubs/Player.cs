// Stand-in for Unity's player loop: loads a scene (Awake), then runs frames (Start, coroutines,
// OnGUI) at a fixed time step, draws each frame's GUI as text lines and hands clicks to it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public const float frameTime = 0.02f;
        public static List<GameObject> objects = new List<GameObject>();
        public static List<Coroutine> coroutines = new List<Coroutine>();
        public static List<string> screen = new List<string>();
        public static bool quit;
        static bool clicked;
        static float clickX, clickY;

        /// <summary>
        /// Replaces the scene with the one that build makes, then wakes its components, as a
        /// Unity scene load does once the scene's fields are set.
        /// </summary>
        public static void LoadScene(Action build)
        {
            objects.Clear();
            coroutines.Clear();
            quit = false;
            build();
            foreach (Component component in Components())
            {
                Send(component, "Awake");
            }
        }

        public static void Frame()
        {
            foreach (Component component in Components())
            {
                if (!component.started)
                {
                    component.started = true;
                    Send(component, "Start");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                coroutine.Step();
            }
            coroutines.RemoveAll(coroutine => coroutine.finished);

            screen.Clear();
            foreach (Component component in Components())
            {
                GUITexture texture = component as GUITexture;
                if (texture != null)
                {
                    screen.Add("GUITexture \"" + (texture.texture == null ? "none" : texture.texture.name) + "\" alpha " + texture.color.a + " at " + texture.pixelInset);
                }
            }
            foreach (Component component in Components())
            {
                GUI.matrix = Matrix4x4.identity;
                GUI.changed = false;
                Send(component, "OnGUI");
            }
            clicked = false;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += frameTime;
        }

        /// <summary>
        /// Hands a click at a screen point to the next frame.
        /// </summary>
        public static void Click(float x, float y)
        {
            clicked = true;
            clickX = x;
            clickY = y;
        }

        /// <summary>
        /// True once, for the first control drawn this frame whose screen rectangle holds the click.
        /// </summary>
        public static bool TakeClick(Rect screenRect)
        {
            if (clicked && clickX >= screenRect.x && clickX < screenRect.x + screenRect.width && clickY >= screenRect.y && clickY < screenRect.y + screenRect.height)
            {
                clicked = false;
                return true;
            }
            return false;
        }

        static List<Component> Components()
        {
            List<Component> all = new List<Component>();
            foreach (GameObject gameObject in objects)
            {
                all.AddRange(gameObject.components);
            }
            return all;
        }

        static void Send(Component component, string message)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(component, null);
            }
        }
    }
}
