// A stand-in for the Unity engine: its immediate mode GUI and the values it takes.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Draws nothing: each call of the pass is recorded in calls as "what x,y,width,height text",
    /// the text being a label's text or a texture's name, for the host to read and clear.
    /// </summary>
    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
        public static GUISkin skin;
        public static List<string> calls = new List<string>();

        public static void Label(Rect position, string text)
        {
            record("Label", position, text);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            record("DrawTexture", position, image ? image.name : "");
        }

        /// <summary>
        /// True when this frame's touch, mapped back through matrix, lies in position. Touches are in
        /// screen pixels from the bottom left, as Input.mousePosition gives them.
        /// </summary>
        public static bool Button(Rect position, Texture image)
        {
            record("Button", position, image ? image.name : "");
            if (!Input.GetMouseButtonDown(0))
            {
                return false;
            }
            float x = Input.mousePosition.x / matrix.scale.x;
            float y = (Screen.height - Input.mousePosition.y) / matrix.scale.y;
            return x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
        }

        private static void record(string what, Rect position, string text)
        {
            calls.Add(what + " " + position.x + "," + position.y + "," + position.width + "," + position.height + " " + text);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Vector3
    {
        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    /// <summary>
    /// Keeps the scale alone: the scripts move and turn the GUI by nothing.
    /// </summary>
    public struct Matrix4x4
    {
        public Vector3 scale;

        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            return new Matrix4x4 { scale = scale };
        }
    }
}
