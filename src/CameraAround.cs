/*
 * Orbits the main camera around the current house's bounds centre, turning Speed degrees about
 * world up every frame.
 */
using SunHouse.Bean;

using UnityEngine;

class CameraAround:MonoBehaviour
{
	private Vector3 _center = Vector3.zero;
	public float Speed = 0.5f;

	private void OnEnable()
	{
		var bounds = SunHouseBean.Cur().GetBounds();
		_center = bounds.center;
	}
	void Update()
	{
		Camera.main.transform.RotateAround(_center, Vector3.up, Speed);
	}

}
