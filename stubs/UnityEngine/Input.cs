// Stand-in for Unity's UnityEngine.Input, Touch and KeyCode. Nothing is read from a device: the host or a
// test gives the phone's input with SetMouse, SetTouches and SetKeyUp. Down/Up flags last one frame
// (cleared by EndFrame); touches stay until they are set again.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static bool mouseHeld, mouseDown, mouseUp;
        static Touch[] touches = new Touch[0];
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return touches.Length; } }

        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        // SetMouse moves the pointer and presses (down) or releases the left button;
        // a change of the button raises GetMouseButtonDown/Up for the next frame.
        public static void SetMouse(Vector3 position, bool down)
        {
            mousePosition = position;
            if (down && !mouseHeld) mouseDown = true;
            if (!down && mouseHeld) mouseUp = true;
            mouseHeld = down;
        }

        // The fingers now down, reported by touchCount and GetTouch until set again.
        public static void SetTouches(params Touch[] current) { touches = current ?? new Touch[0]; }

        // The key counts as released during the next frame.
        public static void SetKeyUp(KeyCode key) { keysUp.Add(key); }

        // Called by the frame loop at the end of every frame.
        internal static void EndFrame()
        {
            mouseDown = false;
            mouseUp = false;
            keysUp.Clear();
        }

        // Called by EngineHost.Reset.
        internal static void ResetState()
        {
            EndFrame();
            mouseHeld = false;
            mousePosition = default(Vector3);
            touches = new Touch[0];
        }
    }
}
