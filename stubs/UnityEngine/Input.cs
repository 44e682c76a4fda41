// Stand-in for Unity's UnityEngine.Input, Touch and KeyCode. Nothing is read from a device: the host or a
// test sets the mouse with SetMouse; there are no touches and no key presses. Down/Up flags last one
// frame (cleared by EndFrame).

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
        static readonly Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return touches.Length; } }

        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyUp(KeyCode key) { return false; }

        // SetMouse moves the pointer and presses (down) or releases the left button;
        // a change of the button raises GetMouseButtonDown/Up for the next frame.
        public static void SetMouse(Vector3 position, bool down)
        {
            mousePosition = position;
            if (down && !mouseHeld) mouseDown = true;
            if (!down && mouseHeld) mouseUp = true;
            mouseHeld = down;
        }

        // Called by the frame loop at the end of every frame.
        internal static void EndFrame()
        {
            mouseDown = false;
            mouseUp = false;
        }

        // Called by EngineHost.Reset.
        internal static void ResetState()
        {
            EndFrame();
            mouseHeld = false;
            mousePosition = default(Vector3);
        }
    }
}
