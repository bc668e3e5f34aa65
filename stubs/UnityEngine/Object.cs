// A stand-in for the Unity engine: the objects, scripts and resources that the game's scripts use.
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // `if (texture)` is true for an object that is there.
        public static implicit operator bool(Object obj)
        {
            return (object)obj != null;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class GUISkin : Object
    {
    }

    public class MonoBehaviour : Object
    {
        /// <summary>
        /// Calls the script's method of that name, private ones too; the host calls Start, Update
        /// and OnGUI through it. A script without the method is left alone.
        /// </summary>
        public void SendMessage(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, null);
            }
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A Texture2D named path when Resources/path.png lies beside the running program, else null.
        /// </summary>
        public static Object Load(string path)
        {
            if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", path + ".png")))
            {
                return new Texture2D { name = path };
            }
            return null;
        }
    }
}
