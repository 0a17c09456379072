// Stand-in for the FingerGestures plug-in (gestures, recognizers and the TB* camera toolbox) (the plug-in can't be had here).
using System.Collections.Generic;
using UnityEngine;

public enum ContinuousGesturePhase
{
    Started,
    Updated,
    Ended
}

public class FingerGestures : MonoBehaviour
{
    /// <summary>A finger (here the mouse pointer) and where it is and was in the last frame.</summary>
    public class Finger
    {
        public Vector2 Position { get; internal set; }
        public Vector2 PreviousPosition { get; internal set; }
    }

    /// <summary>The one finger the mouse pointer stands for.</summary>
    internal static readonly Finger Mouse = new Finger();
}

public static class FingerGesturesExtensions
{
    /// <summary>A screen distance in pixels as centimetres (taking 96 pixels per inch).</summary>
    public static float Centimeters(this float pixels)
    {
        return pixels / 96f * 2.54f;
    }
}

public class DragGesture
{
    public ContinuousGesturePhase Phase { get; internal set; }
    public List<FingerGestures.Finger> Fingers { get; internal set; }
    public Vector2 Position { get; internal set; }
    public Vector2 DeltaMove { get; internal set; }
}

public class PinchGesture
{
    /// <summary>Change of the gap between the fingers since the last event, in pixels.</summary>
    public float Delta { get; internal set; }
}

/// <summary>
/// Sends "OnDrag" (a DragGesture) to its object while the left mouse button drags: Started
/// once the pointer has moved 5 pixels, Updated while it moves, Ended on release.
/// </summary>
public class DragRecognizer : MonoBehaviour
{
    private const float MoveTolerance = 5f;
    private bool pressed;
    private bool dragging;
    private Vector2 pressPosition;
    private Vector2 lastPosition;

    private void Update()
    {
        Vector2 position = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            pressed = true;
            dragging = false;
            pressPosition = position;
            lastPosition = position;
        }
        if (!pressed)
        {
            return;
        }
        FingerGestures.Mouse.PreviousPosition = lastPosition;
        FingerGestures.Mouse.Position = position;
        if (Input.GetMouseButtonUp(0) || !Input.GetMouseButton(0))
        {
            pressed = false;
            if (dragging)
            {
                dragging = false;
                Send(ContinuousGesturePhase.Ended, position, position - lastPosition);
            }
            return;
        }
        if (!dragging)
        {
            if ((position - pressPosition).magnitude >= MoveTolerance)
            {
                dragging = true;
                Send(ContinuousGesturePhase.Started, position, position - lastPosition);
                lastPosition = position;
            }
            return;
        }
        if (position != lastPosition)
        {
            Send(ContinuousGesturePhase.Updated, position, position - lastPosition);
            lastPosition = position;
        }
    }

    private void Send(ContinuousGesturePhase phase, Vector2 position, Vector2 delta)
    {
        DragGesture gesture = new DragGesture
        {
            Phase = phase,
            Fingers = new List<FingerGestures.Finger> { FingerGestures.Mouse },
            Position = position,
            DeltaMove = delta,
        };
        gameObject.SendMessage("OnDrag", gesture, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>
/// Sends "OnPinch" (a PinchGesture) to its object when the mouse wheel turns, as the plug-in
/// does on a desktop: a wheel step counts as a pinch of 100 pixels.
/// </summary>
public class PinchRecognizer : MonoBehaviour
{
    private void Update()
    {
        float wheel = Input.GetAxis("Mouse ScrollWheel");
        if (wheel != 0f)
        {
            PinchGesture gesture = new PinchGesture { Delta = wheel * 100f };
            gameObject.SendMessage("OnPinch", gesture, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>
/// Orbits its camera round the target at initialDistance: drags turn it (yaw, and pitch kept within minPitch..80), and
/// every LateUpdate puts it behind the target where the target is then, so it follows the target as the plug-in does.
/// It starts at the yaw and pitch its camera has.
/// </summary>
public class TBOrbit : MonoBehaviour
{
    public Transform target;
    public float minPitch = -20f;
    private const float initialDistance = 10f;
    private const float maxPitch = 80f;
    private const float yawSensitivity = 0.2f;
    private const float pitchSensitivity = 0.2f;

    private float yaw;
    private float pitch;

    private void Start()
    {
        Vector3 angles = transform.eulerAngles;
        yaw = angles.y;
        pitch = angles.x > 180f ? angles.x - 360f : angles.x;
    }

    private void OnDrag(DragGesture gesture)
    {
        if (!enabled || target == null)
        {
            return;
        }
        yaw += gesture.DeltaMove.x * yawSensitivity;
        pitch = Mathf.Clamp(pitch - gesture.DeltaMove.y * pitchSensitivity, minPitch, maxPitch);
    }

    private void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        Quaternion rotation = Quaternion.Euler(pitch, yaw, 0f);
        transform.position = target.position + rotation * new Vector3(0f, 0f, -initialDistance);
        transform.rotation = rotation;
    }
}

/// <summary>The toolbox's drag-to-move behaviour; the project only adds it.</summary>
public class TBDragToMove : MonoBehaviour
{
}

/// <summary>The toolbox's pinch-to-zoom behaviour; the project only adds it.</summary>
public class TBPinchZoom : MonoBehaviour
{
}
