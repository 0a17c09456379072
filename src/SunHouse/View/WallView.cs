/*
 * Builds a wall mesh from a WallBean. It passes three things to CsgModelUtil.CreateModel, along
 * with the Wall material and this view's game object: a rectangular cross-section thick wide and
 * height tall, a two-point path from Start to End, and a frame made of a start point and three
 * axes.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.Extensions;
using FairyGUI;
using SunHouse.Bean;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SunHouse.View
{
	/// <summary>
	/// 墙体
	/// </summary>
	public class WallView : BaseView,IDisposable
	{
		public WallBean wallBean;

		public void Dispose()
		{
			GameObject.DestroyObject(gameObject);
		}

		protected override GComponent GetUIInstance()
		{
			return null;
		}

		public void UpdateModel()
		{
			var wallBean = this.wallBean;
			Material material = Resources.Load<Material>("Material/Wall");
			float thick = wallBean.Thick;
			float height = wallBean.Height;
			Vector3 point0 = Vector3.zero;
			// A centred wall shifts the section left by half of AppConstant.LiangWidth; for
			// example, a LiangWidth of 0.1 puts point1 at x = -0.05.
			if (wallBean.Center)
			{
				point0 = point0 + Vector3.left*AppConstant.LiangWidth *0.5f;
			}

			Vector3 point1 = point0;
			Vector3 point2 = point1 + Vector3.up * height;
			Vector3 point3 = point2 + Vector3.right * thick;
			Vector3 point4 = point3 + Vector3.down * height;
			
			List<Vector3> shapePointList = new List<Vector3>
					{
						point1,
						point2,
						point3,
						point4,
					};
			var bounds = SunHouseBean.Cur().GetBounds();
            Vector3 center = bounds.center;
            center = new Vector3(center.x, 0, center.z);
            float angle = Assets.Scripts.Extensions.Vector3Extension.SignedAngleBetween(wallBean.Start - center, wallBean.End - center, Vector3.up);
			// The angle is measured around the ground-level centre of the whole house's bounds.
			// Below 180, the bean's Start and End are swapped in place, so the stored bean changes
			// too.
			if (angle < 180)
			{
                Vector3 cache = wallBean.Start;
                wallBean.Start = wallBean.End;
                wallBean.End = cache;
            }
			Vector3 point5 = (wallBean.Start);
			Vector3 norm = (wallBean.End- wallBean.Start).V3RotateAround(Vector3.up,90).normalized;
			Vector3 norm1 = (Vector3.up);
			Vector3 norm2 = (wallBean.End - wallBean.Start).normalized;
			List<Vector3> normList = new List<Vector3>
					{
						point5,
						norm,
						norm1,
						norm2,
					};
			// The bean's Path is replaced with two new vertex beans at the ends, which may have
			// been swapped.
			wallBean.Path = new List<SunHouseVertexBean>()
			{
				new SunHouseVertexBean(wallBean.Start),
				new SunHouseVertexBean(wallBean.End),
			};
			CsgModelUtil.CreateModel(new List<Vector3>() {wallBean.Start,wallBean.End}, shapePointList, normList, material, gameObject, false); 
		}
	}
}
