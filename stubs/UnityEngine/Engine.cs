// A plain stand-in for the Unity engine, not Unity's own code: the host side, what the engine does for a scene.
// The example and the tests drive it: they feed the player's input, run frames and read what the scene drew.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static int frameCount;
        internal static Vector3 pointer, nextPointer;
        internal static bool pressed, wasPressed, nextPressed;
        internal static KeyCode? key, nextKey;

        // The texts that GUI.Label drew in the last frame, and how often Application.Quit was called.
        public static readonly List<(Rect position, string text)> labels = new List<(Rect, string)>();
        public static int quitCalls;

        // The pointer, in screen pixels, pressed or not, from the next frame on.
        public static void SetPointer(float x, float y, bool down)
        {
            nextPointer = new Vector3(x, y, 0);
            nextPressed = down;
        }

        // A key pressed in the next frame.
        public static void PressKey(KeyCode pressedKey)
        {
            nextKey = pressedKey;
        }

        // One frame over every active object: Start once, Update, coroutines, OnGUI; then Time moves a fixed step.
        public static void Frame()
        {
            wasPressed = pressed;
            pressed = nextPressed;
            pointer = nextPointer;
            key = nextKey;
            nextKey = null;
            labels.Clear();
            foreach (MonoBehaviour script in ActiveScripts())
                if (!script.started && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    script.Call("Start");
                }
            foreach (MonoBehaviour script in ActiveScripts())
                if (script.gameObject.activeInHierarchy) script.Call("Update");
            foreach (var running in coroutines.ToArray())
                if (!running.owner.gameObject.activeInHierarchy || !running.routine.MoveNext()) coroutines.Remove(running);
            foreach (MonoBehaviour script in ActiveScripts())
                if (script.gameObject.activeInHierarchy) script.Call("OnGUI");
            frameCount++;
        }

        // A texture as it is shown: its pixels at its last Apply.
        public static Texture2D Shown(Texture2D texture)
        {
            Texture2D copy = new Texture2D(texture.width, texture.height, TextureFormat.ARGB32, false);
            copy.SetPixels(texture.shown);
            return copy;
        }

        // Empties the scene, for a reload.
        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
        }

        static List<MonoBehaviour> ActiveScripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects.ToArray())
                if (gameObject.activeInHierarchy)
                    foreach (Component component in gameObject.components)
                        if (component is MonoBehaviour script) scripts.Add(script);
            return scripts;
        }
    }
}
