using System;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using Assets.Scripts.App.Core;
using SunHouse.Bean;

/// <summary>
/// Draggable move handle for one axis, running inside Unity's per-frame loop. UpdateModel points
/// the object's up direction from MoveAxisBean.Start toward End and places it at Start. While
/// EnableMove is set, a left click on this handle's own colliders highlights it, locks the camera
/// and starts a coroutine that moves Target along the axis until the button is released. The drag
/// reports Start, Move and End through MoveEvent, each with the current and the original position,
/// and unlocks the camera at the end. Target is overwritten with this object's transform in Start.
/// </summary>
public class MoveAxisView : BaseView,IDisposable
{
    public MoveAxisBean MoveAxisBean;
    public Transform Target;
	bool _select;

	const float MoveSpeedMultiplier = 1;
    protected override GComponent GetUIInstance()
    {
        return null;
    }

	protected override void Start()
	{
		base.Start();
		Target = this.transform;

	}

    /// <summary>
    /// Looks up the visible mesh child by path and swaps between the highlight and the normal
    /// material loaded from Resources; without that child nothing changes.
    /// </summary>
    public void Select(bool select)
    {
        Transform model = this.transform.Find("MeshGroup/MaterialMesh");
        if (model == null)
            return;

        if (select)
        {
            model.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Material/PointSelect");
        }
        else
        {
            model.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Material/MoveAxis");
        }
    }

    public void Visible(bool v)
    {
        VisibleColldier(v);
        VisibleModel(v);
    }

    /// <summary>
    /// FromToRotation maps local up onto Start→End; for Start (0,0,0) and End (1,0,0) the handle's
    /// up axis ends up pointing along world +X.
    /// </summary>
    public void UpdateModel()
    {
        Quaternion quat = Quaternion.FromToRotation(Vector3.up, MoveAxisBean.End-MoveAxisBean.Start);
        this.transform.rotation = quat;
        this.transform.position = MoveAxisBean.Start;
    }

    public void VisibleModel(bool v)
    {
        Transform model = this.gameObject.transform.Find("MeshGroup/MaterialMesh");
        if (model != null)
            model.gameObject.SetActive(v);
    }
    public void VisibleColldier(bool v)
    {
        Transform model = this.gameObject.transform.Find("MeshGroup/CollisionMesh");
        if (model != null)
            model.gameObject.SetActive(v);
    }

    void Update()
    {
        if (MoveAxisBean.EnableMove)
        {
            Logic();
        }
    }

    /// <summary>
    /// A drag starts only when the click ray hits a collider under this MoveAxisView.
    /// </summary>
    void Logic()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                // GetComponentInParent lets a hit on any child mesh count as a hit on the handle
                // that owns it.
                MoveAxisView moveaxis = hit.collider.gameObject.GetComponentInParent<MoveAxisView>();
                if (moveaxis == this)
                {
                    Select(true);
					_select = true;
					App.Dispatch(new CameraEvent(CameraEvent.Type.LockCamera, true));
					StartCoroutine(TranslateSelected());
                }
            }
        }
    }

	/// <summary>
	/// Movement is taken from a fixed plane through the start position, facing the camera as it was
	/// when the drag began. Each frame, the mouse ray hits that plane, and the change since the
	/// previous hit is measured along the axis projected onto the plane. The object then moves by
	/// that amount along the real 3D axis.
	/// </summary>
	IEnumerator TranslateSelected()
	{
		_select = true;

		Vector3 originalTargetPosition = Target.position;
		Vector3 planeNormal = (Camera.main.transform.position - Target.position).normalized;
		Vector3 axis = (MoveAxisBean.End - MoveAxisBean.Start).normalized;
		Vector3 projectedAxis = Vector3.ProjectOnPlane(axis, planeNormal).normalized;
	
		Vector3 previousMousePosition = Vector3.zero;

        Debug.Log("startmove");
		App.Dispatch(new MoveEvent(MoveEvent.Type.Start, Target.transform.position, originalTargetPosition));
		while (!Input.GetMouseButtonUp(0))
		{
            Debug.Log("move");
			Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			Vector3 mousePosition = RuntimeGizmos.Geometry.LinePlaneIntersect(mouseRay.origin, mouseRay.direction, originalTargetPosition, planeNormal);

            Debug.Log("mousePosition = "+mousePosition);
            // The zero check skips the first frame, which has no previous hit yet, and any frame
            // whose intersection is exactly the zero vector.
            if (previousMousePosition != Vector3.zero && mousePosition != Vector3.zero)
			{		
 
                float moveAmount = RuntimeGizmos.ExtVector3.MagnitudeInDirection(mousePosition - previousMousePosition, projectedAxis,true) * MoveSpeedMultiplier;

				// The amount comes from the projected axis, but the move uses the unprojected
				// axis, so the object stays on its line in world space.
				Target.Translate( axis*moveAmount, Space.World);
                Debug.Log("move" + moveAmount);
				App.Dispatch(new MoveEvent(MoveEvent.Type.Move, Target.transform.position, originalTargetPosition));

			}

		
			previousMousePosition = mousePosition;

			// GetMouseButtonUp is true only on the frame the button is released, so the loop is
			// checked once per frame and must yield each time.
			yield return null;
		}
        Select(false);
		Debug.Log("拖动坐标轴结束");
		App.Dispatch(new CameraEvent(CameraEvent.Type.LockCamera, false));
        App.Dispatch(new MoveEvent(MoveEvent.Type.End, Target.transform.position, originalTargetPosition));

		_select = false;

	}

    public void Dispose()
    {
        Destroy(this.gameObject);
    }
}
