/*
 * Models the house's flumes (gutters), plus a ground texture holder and length-dimension labels. A
 * flume pairs a cross-section, loaded from a DXF file and moved half a beam width outward, with a
 * path of house vertices. The path is turned into points by the current house through
 * SunHouseBean.Cur(). Its frame is then built either facing the house centre, with flipping, or
 * from the slope of the first segment. A length dimension stores two vertices with display
 * settings, and turns their distance into a millimetre label when it is built.
 */
using System;
using System.Collections.Generic;
using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using Assets.Scripts.UI.Dimension;
using SunHouse.Bean;
using UnityEngine;

namespace SunHouse.Bean
{
	public class FlumeBean : SunHouseBaseBean
	{
		private List<Vector3> xingCai;
		private List<SunHouseVertexBean> path;
		/// <summary>
		/// Only the parity matters: odd values negate the frame's z axis in GetOutCoordinate.
		/// </summary>
		private int isNeedFlip;
		private int xc;

		public FlumeBean()
		{
		}

		public FlumeBean(List<Vector3> xingCai,List<SunHouseVertexBean> path,int isNeedFlip = 0)
		{
			this.xingCai = xingCai;
			this.path = path;
			this.isNeedFlip = isNeedFlip;
		}

		public FlumeBean(List<SunHouseVertexBean> path)
		{
			this.path = path;
			SetDefaultXingcai();
		}

		public int XC
		{
			get { return xc; }
			set { xc = value; }
		}

		public List<Vector3> XingCai
		{
			get { return xingCai; }
			set { xingCai = value; }
		}
		public List<SunHouseVertexBean> Path
		{
			get { return path; }
			set { path = value; }
		}

		public int IsNeedFlip
		{
			get { return isNeedFlip; }
			set { isNeedFlip = value; }
		}


		public void SetDefaultXingcai()
		{
			// Clears the old list in place before replacing it. Any caller still holding that
			// list, such as one passed to the constructor, sees it emptied.
			if (xingCai != null)
			{
				xingCai.Clear();
			}
            string path = SunHouseHelper.DXFPath + SunHouseDXFManager.flodName + "shuicao.dxf";
            XingCai = path.GetPoints();
			
			for (int i = 0; i < XingCai.Count; i++)
			{
				var v = XingCai[i];
				// Each point moves 0.012 less than half a beam width along +x.
				XingCai[i] = v + (Vector3.right * (AppConstant.LiangWidth / 2 - 0.012f));
			}

		}
        
		/// <summary>
		/// Does the same as SetDefaultXingcai, but loads the section from shuicao1.dxf.
		/// </summary>
		public void SetSepXC()
		{
			
			if (xingCai != null)
			{
				xingCai.Clear();
			}
            string path = SunHouseHelper.DXFPath + SunHouseDXFManager.flodName + "shuicao1.dxf";
            XingCai = path.GetPoints();
			
			for (int i = 0; i < XingCai.Count; i++)
			{
				var v = XingCai[i];
				XingCai[i] = v + (Vector3.right * (AppConstant.LiangWidth / 2 - 0.012f));
			}

		}

		/// <summary>
		/// Matches the given vertex with List.Contains, which uses Equals. Throws if path is null.
		/// </summary>
		internal bool Contanis(SunHouseVertexBean vertex)
		{
			return path.Contains(vertex);
		}

		public List<Vector3> GetPoint()
		{
			return SunHouseBean.Cur().GetPathFromVertexPath(path,0.2f);
		}


		/// <summary>
		/// Sums the straight distances between the raw path vertices, not the converted points. For
		/// example, (0,0,0), (3,0,0), (3,4,0) gives 3 + 4 = 7. Fewer than two vertices give 0.
		/// </summary>
		public float GetLength()
		{
			if (path.Count < 2)
			{
				return 0;
			}
			var length = 0f;
			for (int i = 1; i < path.Count; i++)
			{
				length += Vector3.Distance(path[i].Point,path[i-1].Point);
			}
			return length;
		}


		/// <summary>
		/// Builds the same frame as the custom path's GetOutCoordinate: origin, then z, y and
		/// direction. Here the points come from GetPoint, so the path must convert to at least two
		/// points.
		/// </summary>
		public List<Vector3> GetOutCoordinate()
		{
			List<Vector3> list = GetPoint();
			Vector3 normalized = (list[1]- list[0]).normalized;
            
            Vector3 y = Vector3.zero;
			Vector3 z = Vector3.zero;

			Vector3 center = SunHouseBean.Cur().GetBounds().center;
			//垂直于
			Vector3 verticalPoint = DimensionLineUtil.GetVerticallineOnLine(new Vector3(list[0].x, 0, list[0].z), new Vector3(list[1].x, 0, list[1].z), new Vector3(center.x, 0, center.z));
			z = new Vector3(verticalPoint.x, 0, verticalPoint.z).normalized;
			if (Vector3.Angle(normalized, z) < 0.01)
			{
				z = Vector3.Cross(Vector3.up, normalized).normalized;
			}

			if (isNeedFlip % 2 !=0)
			{
				z = -z;
			}

			// y is flipped whenever needed so that it never points downward.
			y = Vector3.Cross(normalized, z).normalized.y > 0
				? Vector3.Cross(normalized, z).normalized
				: Vector3.Cross(normalized, z).normalized * -1;

			var sys = new List<Vector3>() {list[0], z, y, normalized};
			
			Debug.Log("水槽坐标转换"+ sys[0] + " " + sys[1] + " " + sys[2] + " " +sys[3]);
			return sys;
		}
		/// <summary>
		/// Returns origin, z, y and direction, all normalised. This frame follows the segment's
		/// slope rather than facing the house centre.
		/// </summary>
		public List<Vector3> GetDefaultSys()
		{
			List<Vector3> list = GetPoint();
			Vector3 normalized = (list[1]- list[0]).normalized;
			Vector3 y = Vector3.zero;
			Vector3 z = Vector3.zero;
			//横着放的特殊处理
            if (Mathf.Abs(Vector3.Angle(normalized, Vector3.right) - 90) < 0.01)
            {
                // A segment at 90° to world right (±0.01°) gets z fixed to world right. y is z
                // turned 90° about the direction.
                z = Vector3.right;
                y = Assets.Scripts.Extensions.Vector3Extension.V3RotateAround(z, normalized, 90);
            }
            else
            {
                // z is the direction of the line where the ground plane meets the plane through
                // the first point whose normal is the segment direction. That line is horizontal
                // and perpendicular to the segment.
                Dest.Math.Plane3 slope = new Dest.Math.Plane3(normalized, list[0]);
                Dest.Math.Plane3 ground = new Dest.Math.Plane3(Vector3.up, Vector3.zero);
                Dest.Math.Plane3Plane3Intr intr;
                bool v = Dest.Math.Intersection.FindPlane3Plane3(ref ground, ref slope, out intr);
                z = intr.Line.Direction;
                y = Assets.Scripts.Extensions.Vector3Extension.V3RotateAround(z, normalized, 90);
            }


            var sys = new List<Vector3>() { list[0], z.normalized, y.normalized, normalized.normalized };

			return sys;
		}
	}

	/// <summary>
	/// Holds the path of a ground texture.
	/// </summary>
	public class GroundBean
	{
		private string path;

		public GroundBean(string Path)
		{
			this.path = Path;
		}

		/// <summary>
		/// Takes its path from groundBean.
		/// </summary>
		public GroundBean(GroundBean groundBean, string path)
		{
			this.path = groundBean.path;
		}

		public string Path
		{
			get
			{
				return path;
			}
			set { path = value; }
		}
	}

	public class LengthDimensionBean : SunHouseBaseBean
	{
		private float offsetDis;
		private int offsetIndex;
		private string lengthText;
		private List<Vector3> offsetVecs;
		private SunHouseVertexBean start;
		private SunHouseVertexBean end;
		private int isFlip;
		private int isTurnRound;
		private int fontSize;
		private int colorIndex;
		private int rotation;

		public LengthDimensionBean()
		{
		}

		/// <summary>
		/// By default the label is flipped and turned round (both flags 1), with font size 30,
		/// colour index 0, and no offset rotation.
		/// </summary>
		public LengthDimensionBean(SunHouseVertexBean start, SunHouseVertexBean end, List<Vector3> offsetVecs, int offsetIndex = 0,float offsetDis = 1f, int isFlip = 1, int isTurnRound = 1, int fontSize = 30, int colorIndex = 0,int offsetRotation = 0)
		{
			this.isFlip = isFlip;
			this.isTurnRound = isTurnRound;
			this.start = start;
			this.end = end;
			this.offsetVecs = offsetVecs;
			this.offsetIndex = offsetIndex;
			this.offsetDis = offsetDis;
			// Truncates the distance in metres to whole millimetres. 1.2345 m becomes "1234".
			// Changing Start or End later does not refresh this text.
			this.lengthText = ((int) (Vector3.Distance(start.Point, end.Point)*1000f)).ToString();
			this.fontSize = fontSize;
			this.colorIndex = colorIndex;
			OffsetRotaion = offsetRotation;
		}

        public float OffsetDis
		{
			get { return offsetDis; }
			set { offsetDis = value; }
		}

        public int FontSize
		{
			get { return fontSize; }
			set { fontSize = value; }
		}

        /// <summary>
        /// Backed by the rotation field and set from the offsetRotation argument.
        /// </summary>
        public int OffsetRotaion
		{
			get { return rotation; }
			set { rotation = value; }
		}
        
        public int ColorIndex
		{
			get { return colorIndex; }
			set { colorIndex = value; }
		}

        public string LengthText
		{
			get { return lengthText; }
			set { lengthText = value; }
		}

        public SunHouseVertexBean Start
		{
			get { return start; }
			set { start = value; }
		}

        public SunHouseVertexBean End
		{
			get { return end; }
			set { end = value; }
		}

        public List<Vector3> OffsetVecs
		{
			get { return offsetVecs; }
			set { offsetVecs = value; }
		}

        public int OffsetIndex
		{
			get { return offsetIndex; }
			set { offsetIndex = value; }
		}

        public int IsFlip
		{
			get { return isFlip; }
			set { isFlip = value; }
		}

        public int IsTurnRound
		{
			get { return isTurnRound; }
			set { isTurnRound = value; }
		}
	}
}

/// <summary>
/// An empty component; its Start and Update hooks do nothing.
/// </summary>
public class SceneBean1 : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}
}
