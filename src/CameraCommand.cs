/*
 * Handles CameraEvent by setting up or changing components on the main camera, choosing the action
 * from the event's Type. In 3D mode the camera is switched to perspective and orbits a target. In
 * canvas mode drag and pinch components are added for panning and zooming. Locking turns the orbit
 * and gesture recognizers off, and rotation turns a CameraAround component on or off.
 */
using SunHouse.Event;
using Sabresaurus.SabreCSG;
using UnityEngine;

public class CameraCommand : BaseCommand
{
	[Inject]
	public CameraEvent CameraEvent;

	public override void Execute()
	{
		base.Execute();
		switch ((CameraEvent.Type)this.CameraEvent.type)
		{
			// Switches to perspective, points the orbit at the event's Center and sets its minimum
			// pitch to 0.
			case CameraEvent.Type.InitCameraFor3D:
				Camera.main.orthographic = false;
				TBOrbit orbit = Camera.main.gameObject.AddOrGetComponent<TBOrbit>();
				orbit.target = this.CameraEvent.Center;
				orbit.minPitch = 0f;
				break;
			case CameraEvent.Type.LockCamera:
				this.LockCamera(this.CameraEvent.LockCamera);
				break;
			// Uses AddComponent, not AddOrGetComponent, so every run of this case adds another set
			// of these four components.
			case CameraEvent.Type.InitCamera4Canvas:
				Camera.main.gameObject.AddComponent<DragRecognizer>();
				Camera.main.gameObject.AddComponent<TBDragToMove>();
				Camera.main.gameObject.AddComponent<PinchRecognizer>();
				Camera.main.gameObject.AddComponent<TBPinchZoom>();
				break;
			case CameraEvent.Type.Rotation:
				this.Rotation();
				break;
		}
	}

	private void LockCamera(bool lockCamera)
	{
		// AddOrGetComponent adds a TBOrbit if there is none, so locking a camera that has no orbit
		// still leaves one on it, disabled.
		TBOrbit tborbit = Camera.main.gameObject.AddOrGetComponent<TBOrbit>();
		if (tborbit != null)
		{
			tborbit.enabled = !lockCamera;
		}
		DragRecognizer dragRecognizer = Camera.main.gameObject.GetComponent<DragRecognizer>();
		if (dragRecognizer != null)
		{
			dragRecognizer.enabled = !lockCamera;
		}
		PinchRecognizer pinchRecognizer = Camera.main.gameObject.GetComponent<PinchRecognizer>();
		if (pinchRecognizer != null)
		{
			pinchRecognizer.enabled = !lockCamera;
		}
	}

	/// <summary>
	/// Reads Rotation and RotationSpeed from the event; the CameraAround component is created only
	/// when rotation is switched on.
	/// </summary>
	private void Rotation()
	{
		bool rotation = this.CameraEvent.Rotation;
		float rotationSpeed = this.CameraEvent.RotationSpeed;
		CameraAround cameraAround = Camera.main.GetComponent<CameraAround>();
		if (rotation)
		{
			if (cameraAround == null)
			{
				cameraAround = Camera.main.gameObject.AddComponent<CameraAround>();
			}
			cameraAround.enabled = true;
			cameraAround.Speed = rotationSpeed;
			return;
		}
		if (cameraAround != null)
		{
			cameraAround.enabled = false;
		}
	}
}
