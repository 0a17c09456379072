/*
 * Scene view for a single sun-house vertex. It reads position, selection state and scale from its
 * SunHouseVertexBean. It shows state by swapping the material on the child MeshGroup/MaterialMesh
 * between materials loaded from Resources by path.
 */
using Assets.Scripts.App.Core;
using FairyGUI;
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.View
{
	public class SunHouseVertexView : BaseView,IDisposable
	{
		public SunHouseVertexBean SunHouseVertexBean;

		public SunHouseVertexView()
		{
		}

		protected override GComponent GetUIInstance()
		{
			return null;
		}

		/// <summary>
		/// 更新model
		/// </summary>
		public void UpdateModel()
		{
			// The bean must be assigned before this call, since position, material choice and
			// scale are all read from it.
			transform.position = SunHouseVertexBean.Point;
			Select(SunHouseVertexBean.Select);
			UpdateScale();
		}

		/// <summary>
		/// 选中
		/// </summary>
		public void Select(bool select)
		{
			// When the mesh child is absent the call returns without changing anything; otherwise
			// true picks PointSelect and false picks Point.
			var meshTF = transform.Find("MeshGroup/MaterialMesh");
			if (meshTF == null)			
				return;
			if (select)
				meshTF.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Material/PointSelect");
			else
				meshTF.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Material/Point");
		}

		public void SetNormalMaerial()
		{
			SetMaterial("Material/Point");
		}

		public void SetSelectLiangStartMaterial()
		{
			SetMaterial("Material/DepenPoint");
		}

		public void SetSelectLiangEndMaterial()
		{
			SetMaterial("Material/PointSelect");
		}

		public void UpdateScale()
		{
			transform.localScale = SunHouseVertexBean.GetScale();
		}

		public void Dispose()
		{
			GameObject.Destroy(gameObject);
		}

		public void Highlight(HighightType highightType)
		{
			// Both highlight kinds load the same PointSelect material; any other enum value leaves
			// the material unchanged.
			var pointMeshF = transform.Find("MeshGroup/MaterialMesh");
			switch (highightType)
			{
				case HighightType.Select:
					pointMeshF.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Material/PointSelect");
					break;
				case HighightType.AttchToFlume:
					pointMeshF.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Material/PointSelect");
					break;
			}
		}

		/// <summary>
		/// Loads the material at the given Resources path and assigns it to the mesh child's
		/// renderer, doing nothing if that child is not found.
		/// </summary>
		public void SetMaterial(string path)
		{
			var meshTF = transform.Find("MeshGroup/MaterialMesh");
			if (meshTF == null)
				return;

			var newMat = Resources.Load<Material>(path);
			meshTF.GetComponent<MeshRenderer>().material = newMat;
		}
	}
}
