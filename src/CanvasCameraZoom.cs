/*
 * Zooms an orthographic camera with pinch gestures. OnPinch moves a target size clamped to 2–50,
 * and Update sets the camera size close to that target each frame.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[RequireComponent(typeof(PinchRecognizer))]
public class CanvasCameraZoom : MonoBehaviour
{
	private float _zoomSpeed = 1f;
	private float _minSize = 2f;
	private float _maxSize = 50f;
	private float _targetSize = 3f;

    void Start()
    {
        if (!GetComponent<PinchRecognizer>())
        {
            Debug.LogWarning("No pinch recognizer found on " + name + ". Disabling TBPinchZoom.");
            enabled = false;
        }
    }

    void Update()
    {
	    var oldSize = GetComponent<Camera>().orthographicSize;
		// The target is the first Lerp argument, so a small frame time lands near it. At 0.02 s,
		// going from 10 to a target of 3 gives 3 + 7 × 0.02 = 3.14.
		var newSize = Mathf.Lerp( _targetSize,oldSize, Time.deltaTime);
		GetComponent<Camera>().orthographicSize = newSize;
	}

    void OnPinch(PinchGesture gesture)
    {
        // Each centimetre of pinch delta shifts the target by one unit, and a positive delta
        // lowers the size.
        _targetSize -= _zoomSpeed * gesture.Delta.Centimeters();

        _targetSize = Mathf.Clamp(_targetSize, _minSize, _maxSize);
    }

}
