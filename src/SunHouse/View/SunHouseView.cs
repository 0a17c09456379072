/*
 * Root view of a sun house that keeps each kind of scene element under its own child GameObject.
 * Start creates every root and parents it to this transform. The Add methods then reparent
 * incoming objects under the matching root, so they only work after Start has run. ExportObj walks
 * a chosen subset of roots to write one model and records the resulting file paths on the
 * SunHouseBean. Visible4Report hides or shows the environment and decoration groups, and
 * UpdateCenter moves the scene's house-centre object to the middle of the bean's bounds.
 */
using Assets.Scripts.App.Core;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SunHouse.View
{

	/// <summary>
	/// 阳光房元素视图集合
	/// </summary>
	public class SunHouseView : BaseView,IDisposable
	{

		#region Field

		public SunHouseBean SunHouseBean;
		public GameObject LiangRoot;
		public GameObject PlaneRoot;
		public GameObject VertexRoot;
		public GameObject FlumeRoot;
		public GameObject WallRoot;
		public GameObject EnvironmentRoot;
		public GameObject DecorationRoot;
		public GameObject CustomFlowPathRoot;
		public GameObject DimensionRoot;
		public GameObject TextDimensionRoot;
		public GameObject CustomTextureRoot;
		public GameObject VTextRoot;
		public GameObject StairRoot;
		public GameObject DownpipeRoot;

		/// <summary>
		/// Read from the DesignScene singleton when this component is constructed, so that
		/// singleton has to exist before the view is created.
		/// </summary>
		private GameObject center=  SingletonBehaviour<Assets.Scripts.App.Scene.DesignScene>.instance.HouseCenter;
		#endregion Field

		#region Property
		#endregion Property

		#region Constructor & Destructor

		public SunHouseView()
		{
		}

		#endregion Constructor & Destructor

		#region Method

		protected override GComponent GetUIInstance()
		{
			return null;
		}

		/// <summary>
		/// Roots are created here rather than in the constructor, so until Start runs every root
		/// field is null and the Add methods cannot parent anything.
		/// </summary>
		protected override void Start()
		{
			base.Start();
			LiangRoot = new GameObject("LiangRoot");
			LiangRoot.transform.parent = transform;
			PlaneRoot = new GameObject("PlaneRoot");
			PlaneRoot.transform.parent = transform;
			VertexRoot = new GameObject("VertexRoot");
			VertexRoot.transform.parent = transform;
			FlumeRoot = new GameObject("FlumeRoot");
			FlumeRoot.transform.parent = transform;
			WallRoot = new GameObject("WallRoot");
			WallRoot.transform.parent = transform;
			EnvironmentRoot = new GameObject("EnvironmentRoot");
			EnvironmentRoot.transform.parent = transform;
			DecorationRoot = new GameObject("DecorationRoot");
			DecorationRoot.transform.parent = transform;
			CustomFlowPathRoot = new GameObject("CustomFlowPathRoot");
			CustomFlowPathRoot.transform.parent = transform;
			DecorationRoot.transform.parent = transform;
			DimensionRoot = new GameObject("DimensionRoot");
			DimensionRoot.transform.parent = transform;
			TextDimensionRoot = new GameObject("TextDimensionRoot");
			TextDimensionRoot.transform.parent = transform;
			CustomTextureRoot = new GameObject("CustomTextureRoot");
			CustomTextureRoot.transform.parent = transform;
			VTextRoot = new GameObject("VTextRoot");
			VTextRoot.transform.parent = transform;
			StairRoot = new GameObject("StairRoot");
			StairRoot.transform.parent = transform;
			DownpipeRoot = new GameObject("DownpipeRoot");
			DownpipeRoot.transform.parent = transform;
		}
		//导出报告模型
		public AssetBundle myLoadForm;

		public void ExportObj()
		{
			// Keeps a mesh only if it has an enabled MeshRenderer and its object name does not
			// contain pospoint in any letter case. For example, an object named Liang_PosPoint1 is
			// skipped even when rendered.
			Func<MeshFilter, bool> predicate = (meshFilter) =>
			{
				var meshRenderer = meshFilter.gameObject.GetComponent<MeshRenderer>();
				bool isRender = meshRenderer != null && meshRenderer.enabled;
				//存在名字中包含PosPoint的pos
				bool isExist = meshFilter.gameObject.name.ToLower().Contains("PosPoint".ToLower());
				if (isExist == true)
				{
					return false;
				}
				return isRender;
			};
			// Vertex, environment, decoration, dimension and text-dimension roots are left out, so
			// objects under them never reach the exported model.
			var transforms = new Transform[]
			{
				LiangRoot.transform,
				PlaneRoot.transform,
				FlumeRoot.transform,
				WallRoot.transform,
				CustomFlowPathRoot.transform,
				CustomTextureRoot.transform,
				VTextRoot.transform,
				StairRoot.transform,
				DownpipeRoot.transform,				
			};
			App.ShowWating("正在导出分享模型...");
			// The returned name is used to build the .mtl and .obj paths under the export folder,
			// and that two-item list replaces SunHouseBean.ExportNames.
			var modelName = ObjExportUtil.ExportWholeSelectionToSingle(transforms, predicate);
			var nameList = new List<string>()
			{
				PathManager.ExportObjPath()+ "/" + modelName + ".mtl",
				PathManager.ExportObjPath()+ "/" + modelName + ".obj"
			};
			SunHouseBean.ExportNames = nameList;
		}

		//报告下隐藏分组的不必要元素
		public void Visible4Report(bool activity)
		{
			// Passing false hides both groups together with all their children; true shows them
			// again.
			EnvironmentRoot.SetActive(activity);
			DecorationRoot.SetActive(activity);
		}

		public void AddCustomTexture(AddObject2RootEvent obj)
		{
			obj.Obj.transform.parent = CustomTextureRoot.transform;
		}

		public void AddCustomFlowPath(AddObject2RootEvent obj)
		{
			obj.Obj.transform.parent = CustomFlowPathRoot.transform;
		}

		
		public void UpdateCenter()
		{
			// Unity's object truth test skips the move when the centre object is missing or
			// destroyed.
			if (center)
			{
				center.transform.position = SunHouseBean.GetBounds().center;
			}
		}
		public void OnAddEnv(GameObject envObj)
		{
			envObj.transform.parent = EnvironmentRoot.transform;
		}

		public void AddPlane(GameObject planeObj)
		{
			planeObj.transform.parent = PlaneRoot.transform;
		}

		public void AddVertex(GameObject vertexObj)
		{
			vertexObj.transform.parent = VertexRoot.transform;
		}

		public void AddLiang(GameObject liang)
		{
			liang.transform.parent = LiangRoot.transform;
		}

		public void Dispose()
		{
			GameObject.Destroy(gameObject);
		}

		public void AddStair(GameObject stairObj)
		{
			stairObj.transform.parent = StairRoot.transform;
		}

		public void AddFlume(GameObject flumeObj)
		{
			flumeObj.transform.parent = FlumeRoot.transform;
		}

		public void AddWall(GameObject wallObj)
		{
			wallObj.transform.parent = WallRoot.transform;
		}

		public void AddDecoration(GameObject decorationObj)
		{
			decorationObj.transform.parent = DecorationRoot.transform;
		}

		public void AddDimension(GameObject dimensionObj)
		{
			dimensionObj.transform.parent = DimensionRoot.transform;
		}

		public void AddTextDimension(GameObject textDimension)
		{
			textDimension.transform.parent = TextDimensionRoot.transform;
		}

		public void AddVText(GameObject vTextObj)
		{
			vTextObj.transform.parent = VTextRoot.transform;
		}

		public void AddDownpipe(GameObject evtObj)
		{
			evtObj.transform.parent = DownpipeRoot.transform;
		}
		#endregion Method
	}
}
