// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI and the input that the host feeds it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public string name = string.Empty;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
        public int fontSize;
    }

    /// <summary>What one GUI call drew in a frame, in screen pixels from the top-left.</summary>
    public class Drawn
    {
        public string kind, text;
        public Rect rect;
        public float alpha;
        public bool enabled;
        public override string ToString() =>
            $"{kind} \"{text?.Replace("\n", "\\n")}\" {rect} a={Math.Clamp(alpha, 0, 1):0.##}{(enabled ? string.Empty : " disabled")}";
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static Color color = Color.white;
        public static bool enabled = true;
        internal static int textFieldIndex, focusedField = -1;
        internal static bool clickTaken;

        internal static void ResetState()
        {
            matrix = Matrix4x4.identity;
            color = Color.white;
            enabled = true;
        }

        static Rect ToScreen(Rect r)
        {
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (var p in new[] { new Vector2(r.x, r.y), new Vector2(r.xMax, r.y), new Vector2(r.x, r.yMax), new Vector2(r.xMax, r.yMax) })
            {
                Vector3 s = matrix.MultiplyPoint(p);
                minX = Math.Min(minX, s.x); minY = Math.Min(minY, s.y); maxX = Math.Max(maxX, s.x); maxY = Math.Max(maxY, s.y);
            }
            return new Rect(minX, minY, maxX - minX, maxY - minY);
        }

        static void Record(string kind, string text, Rect r) =>
            Host.drawn.Add(new Drawn { kind = kind, text = text, rect = ToScreen(r), alpha = color.a, enabled = enabled });

        /// <summary>Whether the current click (down and up) falls inside r as the matrix maps it.</summary>
        static bool Hit(Rect r)
        {
            if (!enabled || clickTaken || !Input.buttonUp) return false;
            Matrix4x4 inv = matrix.inverse;
            if (!r.Contains(inv.MultiplyPoint(Input.downAt)) || !r.Contains(inv.MultiplyPoint(Input.guiMouse))) return false;
            clickTaken = true;
            return true;
        }

        public static void DrawTexture(Rect position, Texture image) => Record("texture", image?.name, position);
        /// <summary>
        /// The scale mode is ignored and the record is the same as without it, whereas Unity fits
        /// the image into the rect by that mode.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode mode) => DrawTexture(position, image);
        public static void Label(Rect position, string text, GUIStyle style) => Record("label", text, position);
        public static void Label(Rect position, string text) => Record("label", text, position);

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Record("button", text.Length > 0 ? text : "[" + style?.normal.background?.name + "]", position);
            return Hit(position);
        }

        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            int id = textFieldIndex++;
            if (Hit(position)) focusedField = id;
            if (enabled && focusedField == id && Input.typed.Length > 0)
            {
                text += Input.typed;
                Input.typed = string.Empty;
                if (text.Length > maxLength) text = text.Substring(0, maxLength);
            }
            Record("textfield", text, position);
            return text;
        }
    }

    public static class GUIUtility
    {
        /// <summary>The pivot is in screen space, as in Unity.</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one)
                         * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }

    public static class Input
    {
        internal static bool button, buttonDown, buttonUp;
        internal static Vector2 guiMouse, downAt;
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static string typed = string.Empty;

        /// <summary>Pixels from the bottom-left, as in Unity.</summary>
        public static Vector3 mousePosition => new Vector3(guiMouse.x, Screen.height - guiMouse.y, 0);
        /// <summary>
        /// Only button 0 exists here, so buttons 1 and 2 always give false, where Unity reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int b) => b == 0 && button;
        public static bool GetMouseButtonDown(int b) => b == 0 && buttonDown;
        public static bool GetMouseButtonUp(int b) => b == 0 && buttonUp;
        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
    }
}
