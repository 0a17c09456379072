/*
 * Holds one environment's data bean and the scene model built from it, plus two world-space
 * FairyGUI arrow buttons that can be shown beside that model. UpdateEnv rebuilds the model from
 * the bean's ID, offset, rotation and scale and parents it under this view's transform.
 * ShowDirectX and ShowDirectZ each build a button panel, place it with a transfer matrix and then
 * parent it to the model, so UpdateEnv must run before either of them. ClearDirect destroys both
 * buttons, and Dispose destroys the whole view object along with its children.
 */
using FairyGUI;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnvironmentView : BaseView, IDisposable
{
	private EnvironmentBean environmentBean;
	/// <summary>
	/// Current model built by UpdateEnv; it is replaced each time the environment is rebuilt.
	/// </summary>
	private GameObject model;
	/// <summary>
	/// Arrow panel objects are created by ShowDirectX and ShowDirectZ and destroyed by ClearDirect.
	/// </summary>
	private GameObject arrowX;
	private GameObject arrowY;
	public EnvironmentBean EnvironmentBean
	{
		get
		{
			return this.environmentBean;
		}
		set
		{
			this.environmentBean = value;
		}
	}
	public GameObject Model
	{
		get
		{
			return this.model;
		}
		set
		{
			this.model = value;
		}
	}

	public void UpdateEnv()
	{
		// Destroys any previous model before building a new one, so repeated calls leave one live
		// model; Unity defers Destroy to the end of the frame, so the old object briefly coexists
		// with the new one.
		if (this.model != null)
		{
			UnityEngine.Object.Destroy(this.model);
		}
		this.model = EnvironmentModelFactory.UpdateEnv(this.environmentBean.ID, this.environmentBean.Offset, this.environmentBean.Rotation, this.environmentBean.Scale);
        // Parenting under the view ties the model's lifetime to Dispose, which destroys this
        // view's GameObject.
        this.model.transform.parent = base.transform;
        // Only the root object's layer is set; child objects keep their own layers.
        this.model.layer = Assets.Scripts.App.Core.AppConstant.Layer.Environment;
    }
	public void Dispose()
	{
		UnityEngine.Object.DestroyObject(base.gameObject);
	}

	internal void ClearDirect()
	{
		// Both are destroyed if either exists; the fields keep their references, which Unity's
		// overloaded null comparison reports as null once destruction completes.
		if (this.arrowX != null || this.arrowY != null)
		{
			UnityEngine.Object.Destroy(this.arrowX);
			UnityEngine.Object.Destroy(this.arrowY);
		}
	}

	internal void ShowDirectX()
	{
		// The panel is first placed at the origin with identity rotation, so after CreateUI its
		// position and rotation come from this matrix alone.
		Matrix4x4 arrowBtnsTransferMatrixX = this.GetArrowBtnsTransferMatrixX();
		GameObject arrow = new GameObject("ButtonEnvX");
		arrow.layer = 1;
		arrow.transform.position = Vector3.zero;
		arrow.transform.rotation = Quaternion.identity;
		this.arrowX = arrow;
		UIPanel uIPanel = arrow.AddComponent<UIPanel>();
		uIPanel.packageName = "Design";
		uIPanel.componentName = "ButtonEnvX";
		uIPanel.container.renderMode = RenderMode.WorldSpace;
		// The 3D camera is found by object name on every call, and the panel renders in world
		// space through it.
		uIPanel.container.renderCamera = (GameObject.Find("3DCamera").GetComponent("Camera") as Camera);
		uIPanel.container.fairyBatching = true;
		uIPanel.CreateUI();
		arrow.transform.position = arrowBtnsTransferMatrixX.MultiplyPoint(arrow.transform.position);
		// A scale of 0.01 maps the panel's pixel-sized UI into world units, so 100 UI pixels span
		// one world unit.
		arrow.transform.localScale = Vector3.one * 0.01f;
		arrow.transform.rotation = arrowBtnsTransferMatrixX.rotation;
		// Setting the parent keeps the world position already computed, and from then on the
		// button follows the model; this needs the model to exist.
		arrow.transform.parent = this.model.transform;
    }
	private Matrix4x4 GetArrowBtnsTransferMatrixX()
	{
        Vector3 rightDir = Vector3.right;
		Vector3 upDir = Vector3.up;
		// Cross(up, right) with right (1, 0, 0) and up (0, 1, 0) gives (0, 0, -1).
		Vector3 forwardDir = Vector3.Cross(upDir, rightDir);
		// Axes are passed in the order right, forward, up; the origin is (6, 0, 0) plus one unit
		// up, which is (6, 1, 0).
		return TransferMatrixUtils.GetTransferMatrixFromDefault(new List<Vector3>
				{
					rightDir, forwardDir, upDir
				}, new Vector3(6f, 0, 0) + Vector3.up * 1);
	}

	internal void ShowDirectZ()
	{
		// Same construction as ShowDirectX, but it uses the Z-axis matrix and the ButtonEnvY
		// component and stores the object in arrowY.
		Matrix4x4 arrowBtnsTransferMatrixZ = this.GetArrowBtnsTransferMatrixZ();
		GameObject arrow = new GameObject("ButtonEnvY");
		arrow.layer = 1;
		arrow.transform.position = Vector3.zero;
		arrow.transform.rotation = Quaternion.identity;
		this.arrowY = arrow;
		UIPanel uIPanel = arrow.AddComponent<UIPanel>();
		uIPanel.packageName = "Design";
		uIPanel.componentName = "ButtonEnvY";
		uIPanel.container.renderMode = RenderMode.WorldSpace;
		uIPanel.container.renderCamera = (GameObject.Find("3DCamera").GetComponent("Camera") as Camera);
		uIPanel.container.fairyBatching = true;
		uIPanel.CreateUI();
		arrow.transform.position = arrowBtnsTransferMatrixZ.MultiplyPoint(arrow.transform.position);
		arrow.transform.localScale = Vector3.one * 0.01f;
		arrow.transform.rotation = arrowBtnsTransferMatrixZ.rotation;
		arrow.transform.parent = this.model.transform;
    }

	private Matrix4x4 GetArrowBtnsTransferMatrixZ()
	{
        Vector3 rightDir = Vector3.forward;
		Vector3 upDir = Vector3.up;
		// Cross(up, right) with right (0, 0, 1) gives (1, 0, 0), and the origin below works out to
		// (0, 1, 5).
		Vector3 forwardDir = Vector3.Cross(upDir, rightDir);
		return TransferMatrixUtils.GetTransferMatrixFromDefault(new List<Vector3>
				{
					rightDir, forwardDir, upDir
				}, new Vector3(0,0,5) + Vector3.up * 1);
        
    }
    protected override GComponent GetUIInstance()
    {
        // Returns null because this view has no FairyGUI component of its own.
        return null;
    }
}
