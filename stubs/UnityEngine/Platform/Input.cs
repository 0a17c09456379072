// Stand-in for UnityEngine's Input (the engine can't be had here): there is no device; the host (the Player, a test or a
// try) feeds the pointer and keys for the next frame through Input.Feed, and the state stays idle otherwise.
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

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
        public float radius { get; set; }
    }

    public class Gyroscope
    {
        internal Gyroscope() { }
        public bool enabled { get; set; }
        public Quaternion attitude { get; internal set; } = Quaternion.identity;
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
        internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        internal static Touch[] s_Touches = new Touch[0];
        static readonly Gyroscope s_Gyro = new Gyroscope();

        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static Vector2 mouseScrollDelta { get { return s_ScrollDelta; } }
        public static Gyroscope gyro { get { return s_Gyro; } }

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

        public static float GetAxis(string axisName)
        {
            float v;
            if (s_Axes.TryGetValue(axisName, out v)) return v;
            if (!IsKnownAxis(axisName)) throw new ArgumentException("Input Axis " + axisName + " is not setup.\n To change the input settings use: Edit -> Settings -> Input");
            return 0f;
        }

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

        public static int touchCount { get { return s_Touches.Length; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Length) throw new ArgumentException("Index out of bounds.");
            return s_Touches[index];
        }

        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

        /// <summary>
        /// The host's device for the next frame: where the pointer is and which mouse button is held (-1: none). A button
        /// held now and not before reads as down in that frame, one let go as up; the move since the last feed is the
        /// "Mouse X"/"Mouse Y" axes (0.1 a pixel, Unity's default). The keys given are pressed in that frame.
        /// </summary>
        public static void Feed(Vector2 position, int heldButton = -1, params KeyCode[] keys)
        {
            s_Axes["Mouse X"] = (position.x - s_MousePosition.x) * 0.1f;
            s_Axes["Mouse Y"] = (position.y - s_MousePosition.y) * 0.1f;
            s_MousePosition = position;
            for (int i = 0; i < s_Mouse.Length; i++)
            {
                bool held = i == heldButton;
                if (held && !s_Mouse[i]) s_MouseDown[i] = true;
                if (!held && s_Mouse[i]) s_MouseUp[i] = true;
                s_Mouse[i] = held;
            }
            foreach (KeyCode key in keys)
            {
                s_Keys.Add(key);
                s_KeysDown.Add(key);
            }
        }

        /// <summary>Clears what lasts one frame (Down/Up, the scroll delta); called at a frame's end.</summary>
        internal static void EndFrame()
        {
            Array.Clear(s_MouseDown, 0, s_MouseDown.Length);
            Array.Clear(s_MouseUp, 0, s_MouseUp.Length);
            s_Keys.ExceptWith(s_KeysDown);
            s_KeysDown.Clear();
            s_Axes.Remove("Mouse X");
            s_Axes.Remove("Mouse Y");
            s_ScrollDelta = Vector2.zero;
        }
    }
}
