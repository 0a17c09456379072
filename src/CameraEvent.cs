/*
 * Event for CameraCommand. Each constructor fills only the fields its action uses, and the rest
 * keep their defaults.
 */
using System;
using UnityEngine;

public class CameraEvent : BaseEvent
{
	public enum Type
	{
		InitCameraFor3D,
		LockCamera,
		InitCamera4Canvas,
		Rotation
	}

	public CameraEvent(Enum type, Transform center) : base(type)
	{
		this.Center = center;
	}

	public CameraEvent(Enum type, bool locakCamera) : base(type)
	{
		this.LockCamera = locakCamera;
	}

	public CameraEvent(Enum type, bool rotation, float speed) : base(type)
	{
		this.Rotation = rotation;
		this.RotationSpeed = speed;
	}

	public CameraEvent(Enum type) : base(type)
	{
	}

	/// <summary>
	/// Used only by InitCameraFor3D as the orbit target.
	/// </summary>
	public Transform Center;
	public bool LockCamera = false;
	public bool Rotation = false;
	public float RotationSpeed = 0;
}
