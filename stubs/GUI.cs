// Stand-in for Unity's immediate-mode GUI: each call of a frame becomes one line of Player.screen
// (its kind, its text or texture name and its rectangle on the screen after GUI.matrix, groups and
// windows); a Button or Toggle takes the frame's click when its screen rectangle holds it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUI
    {
        public delegate void WindowFunction(int id);

        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static GUISkin skin;
        public static bool changed;
        public static Color contentColor = Color.white;
        static Stack<Rect> groups = new Stack<Rect>();

        /// <summary>
        /// Every style argument in this file is ignored; Unity draws each control with the style it
        /// is given.
        /// </summary>
        public static void Box(Rect position, string text, GUIStyle style)
        {
            Draw("Box", text, position);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Draw("Label", text, position);
        }

        public static void Label(Rect position, Texture image, GUIStyle style)
        {
            Draw("Label", NameOf(image), position);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Draw("Texture", NameOf(image), position);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Player.TakeClick(Draw("Button", text, position));
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            return Player.TakeClick(Draw("Button", NameOf(image), position));
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            if (Player.TakeClick(ToScreen(position)))
            {
                value = !value;
                changed = true;
            }
            Draw(value ? "Toggle on" : "Toggle off", text, position);
            return value;
        }

        public static void BeginGroup(Rect position)
        {
            Rect offset = groups.Count > 0 ? groups.Peek() : new Rect(0, 0, 0, 0);
            groups.Push(new Rect(offset.x + position.x, offset.y + position.y, position.width, position.height));
        }

        public static void EndGroup()
        {
            groups.Pop();
        }

        /// <summary>
        /// This calls func at once, inside this call, and returns clientRect unchanged; Unity calls
        /// window functions after the rest of OnGUI and returns the rect as the user dragged it.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            Draw("Window", text, clientRect);
            BeginGroup(clientRect);
            func(id);
            EndGroup();
            return clientRect;
        }

        static string NameOf(Texture image)
        {
            return image == null ? "none" : image.name;
        }

        static Rect ToScreen(Rect position)
        {
            Rect offset = groups.Count > 0 ? groups.Peek() : new Rect(0, 0, 0, 0);
            return new Rect((offset.x + position.x) * matrix.m00 + matrix.m03, (offset.y + position.y) * matrix.m11 + matrix.m13, position.width * matrix.m00, position.height * matrix.m11);
        }

        static Rect Draw(string kind, string text, Rect position)
        {
            Rect onScreen = ToScreen(position);
            string line = kind + " \"" + text.Replace("\n", "\\n") + "\" at " + onScreen;
            if (contentColor.ToString() != Color.white.ToString())
            {
                line += " colour " + contentColor;
            }
            Player.screen.Add(line);
            return onScreen;
        }
    }
}
