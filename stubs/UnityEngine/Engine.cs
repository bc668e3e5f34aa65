// A stand-in for the Unity engine: the screen, clock, input, log, maths and scene loading that the
// scripts use. The host sets the screen, the clock and the touch for each frame.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width, height;
    }

    public static class Time
    {
        public static float time;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButtonDown;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseButtonDown;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f)
        {
            return (int)System.Math.Ceiling(f);
        }
    }

    public static class Application
    {
        public static string loadedLevelName;

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
        }
    }
}
