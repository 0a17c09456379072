using UnityEngine;
using Dest.Math;

public class HouseCenterDrag:MonoBehaviour
{
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Projects the old and new finger positions onto a plane through this object that faces the
	/// camera. The object then moves by the opposite of that world delta.
	/// </summary>
	private void OnDrag(DragGesture gesture)
	{
		var fw = Camera.main.transform.position - transform.position;
		var p = new Plane3(fw.normalized, transform.position);
		var position = gesture.Position;
		// The old finger position
		Vector2 oldFingerPos = position - gesture.DeltaMove;

		// Just project our current and old finger positions into the scene
		Vector3 oldPos = GetPointInPlane(p, oldFingerPos);
		Vector3 newPos = GetPointInPlane(p, position);
		// Calculate the delta
		Vector3 worldDelta = newPos - oldPos;

		// Move the object by delta
		transform.position -= worldDelta;
   }

	private Vector3 GetPointInPlane(Plane3 plane,Vector2 point)
	{
		var ray = Camera.main.ScreenPointToRay(point);
		var rayObj = new Ray3(ray.origin, ray.direction);
		var intr = Intersection.FindRay3Plane3(ref rayObj, ref plane, out var info);
		return info.Point;
	}
}
