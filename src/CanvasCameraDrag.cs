/*
 * Pans a camera over the ground while the left mouse button drags outside the UI. Height is pinned
 * at 5, and the position stays inside an optional box collider. Mouse movement is scaled down by
 * the orthographic size, and each frame the camera moves part of the way toward the target.
 */
using UnityEngine;

[RequireComponent(typeof(DragRecognizer))]
public class CanvasCameraDrag : MonoBehaviour
{
	public BoxCollider moveArea;
	private Vector3 _targetPosition;
	private Vector3 _lastPosition;
	private const float DragSpeed = 100;
	private Vector3 _startPosition;

	void Start()
	{
		transform.position = new Vector3(transform.position.x, 5, transform.position.z);
		_targetPosition = transform.position;
	}

	// Update is called once per frame
	private void Update()
	{
		if (Input.GetMouseButtonDown(0)) {
			_lastPosition = Input.mousePosition;
			_targetPosition = transform.position;
			_startPosition = Input.mousePosition;
		}

		if (Input.GetMouseButton(0)) {
			if (FairyGUI.Stage.isTouchOnUI) {
				return;
			}
			var distance = Vector3.Distance(_startPosition, Input.mousePosition);
			// Ignores the drag until the pointer is 10 pixels from where the press began, so a
			// plain click does not pan.
			if (distance < 10f) {
				return;
			}

			var scale = GetComponent<Camera>().orthographicSize;
			// Example: 200 pixels of mouse movement at size 2 moves the target 200 / (100 × 2) = 1
			// unit. Screen y maps to world z.
			var changeX = (_lastPosition.x - Input.mousePosition.x) / (DragSpeed * scale);
			var changeY = (_lastPosition.y - Input.mousePosition.y) / (DragSpeed * scale);
			_targetPosition = new Vector3(_targetPosition.x + changeX, _targetPosition.y, _targetPosition.z + changeY);
			_targetPosition = ConstrainToMoveArea(_targetPosition);
			// Height is forced back to 5 after clamping, overriding the box's y range.
			_targetPosition.y = 5;
			var oldVec = transform.position;
			// Moves only part of the way each frame, and only while the button is held, so
			// releasing it can leave the camera short of the target.
			var newVec = Vector3.Lerp(oldVec, _targetPosition, Time.deltaTime * 5);

			transform.position = newVec;
			_lastPosition = Input.mousePosition;
		}
	}

	public Vector3 ConstrainToMoveArea(Vector3 p)
	{
		if (moveArea)
		{
			var min = moveArea.bounds.min;
			var max = moveArea.bounds.max;

			p.x = Mathf.Clamp(p.x, min.x, max.x);

			p.z = Mathf.Clamp(p.z, min.z, max.z);

			p.y = Mathf.Clamp(p.y, min.y, max.y);
		}

		return p;
	}
}
