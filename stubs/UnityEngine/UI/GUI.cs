// Stand-in for UnityEngine's immediate-mode GUI (GUI, Cursor): records what OnGUI drew; the host presses buttons by label.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static readonly List<string> Drawn = new List<string>();
        private static readonly List<string> pressed = new List<string>();

        public static void Press(string label) { pressed.Add(label); }
        public static void BeginFrame() { Drawn.Clear(); }
        public static void Reset()
        {
            Drawn.Clear(); pressed.Clear();
            Cursor.lockState = CursorLockMode.None; Cursor.visible = true;
        }

        public static void Box(Rect position, string text) { Drawn.Add("Box:" + text); }
        public static void Label(Rect position, string text) { Drawn.Add("Label:" + text); }
        /// <summary>
        /// Returns true once per queued Press of this label, not on a click.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            Drawn.Add("Button:" + text);
            return pressed.Remove(text);
        }
    }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }
}
