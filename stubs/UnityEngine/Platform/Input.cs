// Stand-in for UnityEngine's Input (the engine can't be had here): there is no device; the host (EngineInput) sets the state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum TouchType
    {
        Direct = 0,
        Indirect = 1,
        Stylus = 2
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
        public float radius { get; set; }
        public TouchType type { get; set; }
    }

    public class Gyroscope
    {
        internal Gyroscope() { }
        public bool enabled { get; set; }
        public Quaternion attitude { get; internal set; } = Quaternion.identity;
        public Vector3 rotationRate { get; internal set; }
        public Vector3 rotationRateUnbiased { get; internal set; }
        public Vector3 gravity { get; internal set; } = new Vector3(0f, -1f, 0f);
        public Vector3 userAcceleration { get; internal set; }
        public float updateInterval { get; set; } = 1f / 60f;
    }

    public static class Input
    {
        internal static Vector3 s_MousePosition;
        internal static Vector2 s_ScrollDelta;
        internal static readonly bool[] s_Mouse = new bool[7];
        internal static readonly bool[] s_MouseDown = new bool[7];
        internal static readonly bool[] s_MouseUp = new bool[7];
        internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        internal static Touch[] s_Touches = new Touch[0];
        internal static string s_InputString = "";
        static readonly Gyroscope s_Gyro = new Gyroscope();

        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static Vector2 mouseScrollDelta { get { return s_ScrollDelta; } }
        public static bool mousePresent { get { return true; } }
        public static bool touchSupported { get { return false; } }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static string inputString { get { return s_InputString; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static Gyroscope gyro { get { return s_Gyro; } }
        public static bool imeIsSelected { get { return false; } }
        public static string compositionString { get { return ""; } }
        public static Vector2 compositionCursorPos { get; set; }

        static bool ValidButton(int button)
        {
            if (button < 0 || button >= s_Mouse.Length) throw new ArgumentException("Invalid mouse button index.");
            return true;
        }

        public static bool GetMouseButton(int button) { return ValidButton(button) && s_Mouse[button]; }
        public static bool GetMouseButtonDown(int button) { return ValidButton(button) && s_MouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return ValidButton(button) && s_MouseUp[button]; }

        public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }
        public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

        public static bool anyKey { get { return s_Keys.Count > 0 || Array.IndexOf(s_Mouse, true) >= 0; } }
        public static bool anyKeyDown { get { return s_KeysDown.Count > 0 || Array.IndexOf(s_MouseDown, true) >= 0; } }

        internal static KeyCode KeyFromName(string name)
        {
            if (name == null) throw new ArgumentException("Input Key named: null is unknown");
            string n = name.Trim().ToLowerInvariant();
            switch (n)
            {
                case "return": case "enter": return KeyCode.Return;
                case "escape": return KeyCode.Escape;
                case "space": return KeyCode.Space;
                case "tab": return KeyCode.Tab;
                case "backspace": return KeyCode.Backspace;
                case "delete": return KeyCode.Delete;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "left shift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "left alt": return KeyCode.LeftAlt;
                case "right alt": return KeyCode.RightAlt;
            }
            if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return (KeyCode)n[0];
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return (KeyCode)n[0];
            if (Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static float GetAxis(string axisName)
        {
            float v;
            if (s_Axes.TryGetValue(axisName, out v)) return v;
            if (!IsKnownAxis(axisName)) throw new ArgumentException("Input Axis " + axisName + " is not setup.\n To change the input settings use: Edit -> Settings -> Input");
            return 0f;
        }

        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

        static bool IsKnownAxis(string name)
        {
            switch (name)
            {
                case "Horizontal": case "Vertical": case "Fire1": case "Fire2": case "Fire3": case "Jump":
                case "Mouse X": case "Mouse Y": case "Mouse ScrollWheel": case "Submit": case "Cancel":
                    return true;
            }
            return false;
        }

        public static bool GetButton(string buttonName) { return GetAxis(buttonName) != 0f; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }

        public static int touchCount { get { return s_Touches.Length; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Length) throw new ArgumentException("Index out of bounds.");
            return s_Touches[index];
        }

        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

        public static void ResetInputAxes()
        {
            s_Axes.Clear();
        }

        /// <summary>Clears what lasts one frame (Down/Up, the scroll delta, the typed text); called at a frame's end.</summary>
        internal static void EndFrame()
        {
            Array.Clear(s_MouseDown, 0, s_MouseDown.Length);
            Array.Clear(s_MouseUp, 0, s_MouseUp.Length);
            s_KeysDown.Clear();
            s_KeysUp.Clear();
            s_ScrollDelta = Vector2.zero;
            s_InputString = "";
        }
    }

    /// <summary>
    /// The host hook for Input (not Unity API): the start and the tests set the mouse, keys, axes and touches here
    /// before a frame; Down/Up states last until the end of the next frame.
    /// </summary>
    public static class EngineInput
    {
        public static void SetMousePosition(Vector3 position) { Input.s_MousePosition = position; }

        public static void SetMouseButton(int button, bool pressed)
        {
            if (Input.s_Mouse[button] == pressed) return;
            Input.s_Mouse[button] = pressed;
            if (pressed) Input.s_MouseDown[button] = true;
            else Input.s_MouseUp[button] = true;
        }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
            {
                if (Input.s_Keys.Add(key)) Input.s_KeysDown.Add(key);
            }
            else if (Input.s_Keys.Remove(key)) Input.s_KeysUp.Add(key);
        }

        public static void SetAxis(string axisName, float value) { Input.s_Axes[axisName] = value; }

        public static void SetScrollDelta(Vector2 delta) { Input.s_ScrollDelta = delta; }

        public static void SetTouches(params Touch[] touches) { Input.s_Touches = touches ?? new Touch[0]; }

        public static void TypeText(string text) { Input.s_InputString = text ?? ""; }

        public static void Reset()
        {
            Array.Clear(Input.s_Mouse, 0, Input.s_Mouse.Length);
            Input.s_Keys.Clear();
            Input.s_Axes.Clear();
            Input.s_Touches = new Touch[0];
            Input.s_MousePosition = Vector3.zero;
            Input.EndFrame();
        }
    }
}
