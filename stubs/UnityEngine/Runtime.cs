// A plain stand-in for the Unity engine, not Unity's own code: input, time, the log, sound and the immediate GUI.
// Engine.cs feeds the input and keeps what GUI.Label drew and the Application.Quit calls.
using System.Diagnostics;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    // One pointer: every button reads it.
    public static class Input
    {
        public static Vector3 mousePosition => Engine.pointer;
        public static bool GetMouseButton(int button) => Engine.pressed;
        public static bool GetMouseButtonDown(int button) => Engine.pressed && !Engine.wasPressed;
        public static bool GetMouseButtonUp(int button) => !Engine.pressed && Engine.wasPressed;
        public static bool GetKeyDown(KeyCode key) => Engine.key == key;
    }

    // Frames run at a fixed step of 1/60 second.
    public static class Time
    {
        public static int frameCount => Engine.frameCount;
        public static float time => Engine.frameCount / 60f;
    }

    public static class Debug
    {
        public static void Log(object message) => Trace.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quitCalls++;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) => Engine.labels.Add((position, text));
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }
}

namespace UnityEngine.UI
{
    // ShowPixels imports this namespace and uses nothing in it.
    public class Placeholder
    {
    }
}
