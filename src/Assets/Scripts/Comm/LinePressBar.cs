/*
 * Builds the mesh and outline of one press bar covering the segment from startIndex to endIndex of
 * two matching point loops, an outer list and an inner list. Cal sets centerPt to the midpoint of
 * the two outer end points and then, depending on IsArcBar, fills vertices, triangles, uvs,
 * normals and outLineVertices either as one quad or as 32 arc slices. In ThreeDMode each quad is
 * extruded into a six-faced box. ReCal runs Cal and pushes the result into the Unity mesh,
 * collider, transform and outline manager of AttachObject. GetBarOutSidePt and GetBarInSidePt
 * return the bar edges as point lists, and MullionBarPara only carries the values for a connector
 * between two bars.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
	/// <summary>
	/// Press bar bound to its frame's outer and inner point lists. The lists are stored as
	/// references, not copied, so each Cal reads their current contents.
	/// </summary>
	public class LinePressBar : BarBase
	{
		/// <summary>
		/// Indices into both point lists; the bar runs from startIndex to endIndex.
		/// </summary>
		protected int startIndex;
		protected int endIndex;
		/// <summary>
		/// Neighbouring indices just outside the bar; the constructor wraps them around the ends of
		/// the loop.
		/// </summary>
		protected int preIndex;
		protected int nextIndex;

		/// <summary>
		/// Point i of ptInList pairs with point i of ptOutList. Inner lookups are bounded by
		/// ptOutList's count, so ptInList must be at least as long.
		/// </summary>
		protected List<Vector2d> ptOutList;
		protected List<Vector2d> ptInList;

		/// <summary>
		/// Z轴Y值，主要用于组装带三维显示的线条压板
		/// </summary>
		private double zPos = 0;
		/// <summary>
		/// Half the extrusion depth in ThreeDMode; the box spans zPos plus or minus this value,
		/// 0.07 in total.
		/// </summary>
		private double halfZLength = 0.035;

		/// <summary>
		/// Taken from the outer list only; the inner list is assumed to match it.
		/// </summary>
		public int PtCount { get { return ptOutList.Count; } }

		/// <summary>
		/// True when the chord between the outer end points is shorter than twice heightM. For
		/// example, a chord of 0.3 with heightM 0.2 gives 0.3 &lt; 0.4, so the result is true.
		/// </summary>
		public bool IsBigArc { get { return Vector2d.Distance(GetOutPosition(startIndex), GetOutPosition(endIndex)) < heightM * 2 ? true : false; } }

		/// <summary>
		/// Places the bar centre on the plane with a z lift of LockHingsOffset.
		/// </summary>
		public override Vector3d DrawCenterPt3 {get { return new Vector3d(centerPt.x, centerPt.y, 0) + new Vector3d(0,0, VirtualSunHouseHelper.LockHingsOffset); } }

		/// <summary>
		/// The base constructor receives the height and width; the geometry itself is only built
		/// when Cal or ReCal runs.
		/// </summary>
		public LinePressBar(FrameBase _frameBase, List<Vector2d> _ptOutList, List<Vector2d> _ptInList, int _startIndex, int _endIndex, double _heightM, double _barWidthM)
			: base(_heightM, _barWidthM)
		{
			this.typeName = this.GetType().Name;
			this.ownFrame = _frameBase;
			this.ptOutList = _ptOutList;
			this.ptInList = _ptInList;
			this.startIndex = _startIndex;
			this.endIndex = _endIndex;
			// The loop is closed. With 10 points, a startIndex of 0 gives preIndex 9, and an
			// endIndex of 9 gives nextIndex 0.
			this.preIndex = _startIndex - 1;
			if (preIndex < 0) { preIndex = PtCount - 1; }
			this.nextIndex = _endIndex + 1;
			if (nextIndex >= PtCount) { nextIndex = 0; }
		}

		public override Vector2d GetOutPosition(int _index)
		{
			// An out-of-range index returns the origin instead of throwing, so a bad index yields
			// geometry collapsed toward (0,0) rather than an exception.
			if (_index < 0 || _index >= PtCount) { return Vector2d.zero; }
			return ptOutList[_index];
		}

		public override Vector2d GetInPosition(int _index)
		{
			if (_index < 0 || _index >= PtCount) { return Vector2d.zero; }
			return ptInList[_index];
		}

		/// <summary>
		/// centerPt has to be set first, because both vertex builders store vertices relative to it
		/// and the arc builder also uses it to find the arc's top point.
		/// </summary>
		public override void Cal()
		{
			var ptStart = GetOutPosition(startIndex);
			var ptEnd = GetOutPosition(endIndex);
			// Multiplies by a float literal, so the midpoint goes through the Vector2d-by-float
			// operator.
			this.centerPt = (ptStart + ptEnd) * 0.5f;
			if (IsArcBar())
			{
				ReCalVertices_Arc();
			}
			else
			{
				ReCalVertices_Rectangle();
			}
			// p1M and p2M are the mid-width points at the start and end of the bar, each halfway
			// between the outer and inner point.
			p1M = (GetOutPosition(startIndex) + GetInPosition(startIndex)) * 0.5;
			p2M = (GetOutPosition(endIndex) + GetInPosition(endIndex)) * 0.5;
		}

		public override void ReCal()
		{
			// Rebuilds the geometry even when no scene object is attached; the Unity side is
			// updated only when AttachObject exists.
			Cal();

			if (AttachObject != null)
			{
				var mesh = AttachObject.GetComponent<MeshFilter>();
				// A new Mesh is created on every call and shared by the filter and the collider,
				// so the two always match.
				Mesh colliderMesh = new Mesh();
				// Converts the double-precision arrays into the float arrays Unity's Mesh expects.
				colliderMesh.vertices = CCMathHelper.TransVectorDToVectorArray(this.vertices);
				colliderMesh.triangles = this.triangles;
				colliderMesh.uv = CCMathHelper.TransVectorDToVectorArray(this.uvs);
				colliderMesh.normals = CCMathHelper.TransVectorDToVectorArray(this.normals);
				mesh.mesh = colliderMesh;

				var meshCollider = AttachObject.GetComponent<MeshCollider>();
				if (meshCollider != null)
				{
					meshCollider.sharedMesh = colliderMesh;
				}
				// The mesh vertices are relative to centerPt, so the object's transform carries
				// the world position, lifted by OutLineOffset on z.
				AttachObject.transform.position = this.CenterPt3 + new Vector3d(0, 0, VirtualSunHouseHelper.OutLineOffset);

				// The outline manager is looked up among the children and handed the outline
				// points built by the vertex builder.
				var anyBarSelfMgr = AttachObject.GetComponentInChildren<AnyBarSelfMgr>();
				anyBarSelfMgr.Vertices = this.OutLineVertices;
			}
		}

		/// <summary>
		/// For a straight bar the outer edge is just the start point followed by the end point; for
		/// an arc bar it is five points sampled along the outer arc.
		/// </summary>
		public override List<Vector2d> GetBarOutSidePt()
		{
			var barOutPtList = new List<Vector2d>();
			if (IsArcBar())
			{
				var ptlist = GetArcBarOutPt();
				barOutPtList.AddRange(ptlist);
			}
			else
			{
				barOutPtList.Add(GetOutPosition(startIndex));
				barOutPtList.Add(GetOutPosition(endIndex));
			}
			return barOutPtList;
		}

		/// <summary>
		/// Runs end to start, the opposite of the outer list, so appending this list to
		/// GetBarOutSidePt's result walks once around the bar outline.
		/// </summary>
		public override List<Vector2d> GetBarInSidePt()
		{
			var barInPtList = new List<Vector2d>();
			if (IsArcBar())
			{
				var ptlist = GetArcBarInPt();
				// GetArcBarInPt returns points from start to end, so they are reversed here to
				// keep the end-to-start order.
				ptlist.Reverse();
				barInPtList.AddRange(ptlist);
			}
			else
			{
				barInPtList.Add(GetInPosition(endIndex));
				barInPtList.Add(GetInPosition(startIndex));
			}
			return barInPtList;
		}

		/// <summary>
		/// 获取弧形压条的外侧点序列
		/// </summary>
		protected List<Vector2d> GetArcBarOutPt()
		{
			// Straight bars have no arc, so callers get null instead of a list.
			if (!IsArcBar()) { return null; }
			var result = new List<Vector2d>();
			int ptCount = 4;
			var ptStart = GetOutPosition(startIndex);
			var ptEnd = GetOutPosition(endIndex);
			var inPtStart = GetInPosition(startIndex);
			var inPtEnd = GetInPosition(endIndex);

			// Writes topPtWorld, arcCenterPtWorld and outRadiusM as a side effect, overwriting the
			// values left by ReCalVertices_Arc with the same calculation.
			this.topPtWorld = VirtualSunHouseHelper.GetLineUpPt(ptStart, ptEnd, centerPt, heightM);
			this.arcCenterPtWorld = VirtualSunHouseHelper.GetArcCenterPt(ptStart, topPtWorld, ptEnd);
			this.outRadiusM = Vector2.Distance(arcCenterPtWorld, topPtWorld);

			double inRadiusM = outRadiusM - barWidthM;
			var xDirVector = new Vector2(1, 0);
			var startVector = ptStart - arcCenterPtWorld;
			var endVector = ptEnd - arcCenterPtWorld;

			// Angles of the start and end radius vectors, measured from the +x axis by the
			// helpers.
			var tempDegreesStartP = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xDirVector, startVector));
			var tempDegreesEndP = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xDirVector, endVector));
			// Lifting the start angle by 360 keeps it above the end angle, so the sweep always
			// runs downward from start to end. For example, start 30 and end 150 become 390 and
			// 150, giving a sweep of 240 and a step of 60.
			if (tempDegreesStartP < tempDegreesEndP)
			{
				tempDegreesStartP = tempDegreesStartP + 360;
			}
			// With 4 steps, the sweep yields 5 points including both ends.
			var tempDegreesP = Math.Abs(tempDegreesStartP - tempDegreesEndP);

			// 角度等分
			var offsetDegreesP = tempDegreesP / ptCount;

			var inStartVector = inPtStart - arcCenterPtWorld;
			var inEndVector = inPtEnd - arcCenterPtWorld;

			var tempDegreesInStartP = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xDirVector, inStartVector));
			var tempDegreesInEndP = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xDirVector, inEndVector));
			if (tempDegreesInStartP < tempDegreesInEndP)
			{
				tempDegreesInStartP = tempDegreesInStartP + 360;
			}
			var tempDegreesInP = Math.Abs(tempDegreesInStartP - tempDegreesInEndP);

			// 角度等分
			var offsetDegreesInP = tempDegreesInP / ptCount;

			// Samples 5 points from the end angle plus 4 steps back down to the end angle, then
			// sets the first to the exact start point, so the list runs from the start side to the end side.
			for (int i = ptCount; i >= 0; i--)
			{
				// i = ptCount gives the start angle and i = 0 gives the end angle. In the 390/150
				// example the angles are 390, 330, 270, 210 and 150.
				var hudu = VirtualSunHouseHelper.ConvertDegreesToRadians(tempDegreesEndP + i * offsetDegreesP);
				var point = new Vector2d(outRadiusM * Math.Cos(hudu), outRadiusM * Math.Sin(hudu));
				result.Add(point + arcCenterPtWorld);
			}
			// Using the stored start point makes the first sampled point match the
			// frame exactly instead of relying on rounded trigonometry.
			result[0] = ptStart;

			return result;
		}

		/// <summary>
		/// 获取弧形压条的内侧点序列
		/// </summary>
		protected List<Vector2d> GetArcBarInPt()
		{
			// Mirrors GetArcBarOutPt but samples the inner arc.
			if (!IsArcBar()) { return null; }
			var result = new List<Vector2d>();
			int ptCount = 4;
			var ptStart = GetOutPosition(startIndex);
			var ptEnd = GetOutPosition(endIndex);
			var inPtStart = GetInPosition(startIndex);
			var inPtEnd = GetInPosition(endIndex);

			// Recomputes the arc in locals and leaves topPtWorld, arcCenterPtWorld and outRadiusM
			// untouched; it still reads centerPt, so Cal must have run.
			var topPt = VirtualSunHouseHelper.GetLineUpPt(ptStart, ptEnd, centerPt, heightM);
			var arcCenterPt = VirtualSunHouseHelper.GetArcCenterPt(ptStart, topPt, ptEnd);
			float l01P = Vector2.Distance(arcCenterPt, topPt);
			// The inner arc shares the outer arc's centre and is barWidthM smaller in radius.
			double inRadiusM = l01P - barWidthM;
			var xDirVector = new Vector2(1, 0);
			var startVector = ptStart - arcCenterPt;
			var endVector = ptEnd - arcCenterPt;

			var tempDegreesStartP = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xDirVector, startVector));
			var tempDegreesEndP = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xDirVector, endVector));
			if (tempDegreesStartP < tempDegreesEndP)
			{
				tempDegreesStartP = tempDegreesStartP + 360;
			}
			var tempDegreesP = Math.Abs(tempDegreesStartP - tempDegreesEndP);

			// 角度等分
			var offsetDegreesP = tempDegreesP / ptCount;

			var inStartVector = inPtStart - arcCenterPt;
			var inEndVector = inPtEnd - arcCenterPt;

			var tempDegreesInStartP = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xDirVector, inStartVector));
			var tempDegreesInEndP = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xDirVector, inEndVector));
			if (tempDegreesInStartP < tempDegreesInEndP)
			{
				tempDegreesInStartP = tempDegreesInStartP + 360;
			}
			var tempDegreesInP = Math.Abs(tempDegreesInStartP - tempDegreesInEndP);

			// 角度等分
			var offsetDegreesInP = tempDegreesInP / ptCount;

			// Steps through the inner start and end angles, which can differ from the outer ones
			// because the inner end points are taken from ptInList.
			for (int i = ptCount; i >= 0; i--)
			{
				var hudu = VirtualSunHouseHelper.ConvertDegreesToRadians(tempDegreesInEndP + i * offsetDegreesInP);
				var point = new Vector2d(inRadiusM * Math.Cos(hudu), inRadiusM * Math.Sin(hudu));
				result.Add(point + arcCenterPt);
			}
			// Snaps the first sample to the stored inner start point, as the outer version does
			// with ptStart.
			result[0] = inPtStart;

			return result;
		}

		/// <summary>
		/// Straight bar: one quad made from the outer and inner end points. In ThreeDMode it
		/// becomes a 24-vertex box.
		/// </summary>
		protected void ReCalVertices_Rectangle()
		{
			this.vertices = new Vector3d[4];
			this.outLineVertices = new Vector3d[4];
			this.normals = new Vector3d[4];
			// Two triangles, (0,1,2) and (3,0,2), covering the quad.
			this.triangles = new int[] { 0, 1, 2, 3, 0, 2 };
			this.uvs = new Vector2d[4];

			// The order outer start, outer end, inner end, inner start goes around the quad. The
			// outline uses this same order, relative to centerPt.
			this.vertices[0] = this.outLineVertices[0] = GetOutPosition(startIndex) - centerPt;
			this.vertices[1] = this.outLineVertices[1] = GetOutPosition(endIndex) - centerPt;
			this.vertices[2] = this.outLineVertices[2] = GetInPosition(endIndex) - centerPt;
			this.vertices[3] = this.outLineVertices[3] = GetInPosition(startIndex) - centerPt;

			var leftBottomUP = new UnitPoint(this.vertices[0].x, this.vertices[0].y);
			var rightBottomUP = new UnitPoint(this.vertices[1].x, this.vertices[1].y);
			var rightTopUP = new UnitPoint(this.vertices[2].x, this.vertices[2].y);
			var leftTopUP = new UnitPoint(this.vertices[3].x, this.vertices[3].y);
			var lineUP = new Line(leftBottomUP, rightBottomUP);
			// u is 0 on the outer edge and 1 on the inner edge. v is the distance along the outer
			// edge from vertex 0, and the inner corners use the projection of the inner point onto
			// the outer line, so the texture runs at one unit per length along the bar.
			this.uvs = new Vector2d[]
			{
				new Vector2d(0,0),
				new Vector2d(0, Vector2d.Distance(this.vertices[0],this.vertices[1]) ),
				new Vector2d(1, Vector2d.Distance(this.vertices[0],new Vector2d(lineUP.GetProjectction(rightTopUP).X, lineUP.GetProjectction(rightTopUP).Y )) ),
				new Vector2d(1, Vector2d.Distance(this.vertices[0],new Vector2d(lineUP.GetProjectction(leftTopUP).X, lineUP.GetProjectction(leftTopUP).Y )) )
			};

			// 判断是否需要变换为3维显示
			if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
			{
				// Six faces with four vertices each, each face drawn as two triangles: 24 vertices
				// and 36 indices.
				int faceCount = 36;
				vertices = new Vector3d[24];
				normals = new Vector3d[24];
				uvs = new Vector2d[24];
				triangles = new int[faceCount];

				int tmpTriLastVertices = 0;
				// Repeats the quad pattern (a,a+1,a+2),(a+3,a,a+2) for each face, moving a up by 4
				// each time.
				for (int i = 0; i < faceCount; i += 6)
				{
					triangles[i] = tmpTriLastVertices;
					triangles[i + 1] = tmpTriLastVertices + 1;
					triangles[i + 2] = tmpTriLastVertices + 2;
					triangles[i + 3] = tmpTriLastVertices + 3;
					triangles[i + 4] = tmpTriLastVertices;
					triangles[i + 5] = tmpTriLastVertices + 2;

					tmpTriLastVertices += 4;
				}

				// Subtracting Z1 and Z2 also removes centerPt. With zPos 0, the face built from
				// vertices 0 to 3 sits at z = -0.035 and the one built from vertices 4 to 7 at z =
				// +0.035.
				var Z1 = new Vector3d(centerPt.x, centerPt.y, zPos + halfZLength);
				var Z2 = new Vector3d(centerPt.x, centerPt.y, zPos - halfZLength);

				vertices[0] = (Vector3d)GetOutPosition(startIndex) - Z1;
				vertices[1] = (Vector3d)GetOutPosition(endIndex) - Z1;
				vertices[2] = (Vector3d)GetInPosition(endIndex) - Z1;
				vertices[3] = (Vector3d)GetInPosition(startIndex) - Z1;

				vertices[4] = (Vector3d)GetOutPosition(endIndex) - Z2;
				vertices[5] = (Vector3d)GetOutPosition(startIndex) - Z2;
				vertices[6] = (Vector3d)GetInPosition(startIndex) - Z2;
				vertices[7] = (Vector3d)GetInPosition(endIndex) - Z2;

				// Side faces reuse the corners of the two caps: 8–11 form the outer edge face,
				// 12–15 the inner edge face, 16–19 the end side and 20–23 the start side.
				vertices[8] = vertices[5];
				vertices[9] = vertices[4];
				vertices[10] = vertices[1];
				vertices[11] = vertices[0];

				vertices[12] = vertices[3];
				vertices[13] = vertices[2];
				vertices[14] = vertices[7];
				vertices[15] = vertices[6];
				
				vertices[16] = vertices[1];
				vertices[17] = vertices[4];
				vertices[18] = vertices[7];
				vertices[19] = vertices[2];
				
				vertices[20] = vertices[5];
				vertices[21] = vertices[0];
				vertices[22] = vertices[3];
				vertices[23] = vertices[6];

				for (int i = 0; i < normals.Length; i += 4)
				{
					normals[i] = Vector3d.zero;
				}
				// Each face gets one fixed axis normal for all four of its vertices, in the same
				// slot order used by ReCalVertices_Arc.
				normals[0] = Vector3d.back;
				normals[1] = Vector3d.back;
				normals[2] = Vector3d.back;
				normals[3] = Vector3d.back;
				normals[4] = Vector3d.forward;
				normals[5] = Vector3d.forward;
				normals[6] = Vector3d.forward;
				normals[7] = Vector3d.forward;
				normals[8] = Vector3d.left;
				normals[9] = Vector3d.left;
				normals[10] = Vector3d.left;
				normals[11] = Vector3d.left;
				normals[12] = Vector3d.right;
				normals[13] = Vector3d.right;
				normals[14] = Vector3d.right;
				normals[15] = Vector3d.right;
				normals[16] = Vector3d.up;
				normals[17] = Vector3d.up;
				normals[18] = Vector3d.up;
				normals[19] = Vector3d.up;
				normals[20] = Vector3d.down;
				normals[21] = Vector3d.down;
				normals[22] = Vector3d.down;
				normals[23] = Vector3d.down;

				// First gives every face the 2D quad's UVs; the following block then spreads u
				// across the faces.
				uvs[0] = uvs[4] = uvs[8] = uvs[12] = uvs[16] = uvs[20] = new Vector2d(0,0);
				uvs[1] = uvs[5] = uvs[9] = uvs[13] = uvs[17] = uvs[21] = 
					new Vector2d(0, Vector2d.Distance(this.vertices[0], this.vertices[1]));
				uvs[2] = uvs[6] = uvs[10] = uvs[14] = uvs[18] = uvs[22] =
					new Vector2d(1, Vector2d.Distance(this.vertices[0], new Vector2d(lineUP.GetProjectction(rightTopUP).X, lineUP.GetProjectction(rightTopUP).Y)));
				uvs[3] = uvs[7] = uvs[11] = uvs[15] = uvs[19] = uvs[23] =
					new Vector2d(1, Vector2d.Distance(this.vertices[0], new Vector2d(lineUP.GetProjectction(leftTopUP).X, lineUP.GetProjectction(leftTopUP).Y)));

				//壓條3D模式修正UV值Start
				var outSideLength = Vector2d.Distance(vertices[3], new Vector2d(lineUP.GetProjectction(leftTopUP)));
				// Lays u out as one strip: the width measured at the inner start point against the
				// outer edge, then halfZLength, then the width again, then the rest. With a width
				// of 0.05 the total is 0.17, giving u stops of 0, 0.294, 0.5, 0.794 and 1.
				var totalLength = outSideLength * 2 + halfZLength * 2;
				uvs[0].x = uvs[1].x = 0;
				uvs[2].x = uvs[3].x = uvs[12].x = uvs[13].x = outSideLength / totalLength;
				uvs[6].x = uvs[7].x = uvs[14].x = uvs[15].x = (outSideLength + halfZLength) / totalLength;
				uvs[4].x = uvs[5].x = uvs[8].x = uvs[9].x = (outSideLength * 2 + halfZLength) / totalLength;
				uvs[10].x = uvs[11].x = 1;
				//壓條3D模式修正UV值End
			}
		}

		/// <summary>
		/// 重新计算弧边矩形的Vertices、Normals和Triangles、UV
		/// </summary>
		protected void ReCalVertices_Arc()
		{
			// 32 slices with 4 vertices each give 128 vertices, and 32 × 6 gives 192 triangle
			// indices.
			int arcCount = 128;
			int faceTriCount = 192;

			this.normals = new Vector3d[arcCount];
			this.triangles = new int[faceTriCount];
			var tmpVectices = new Vector3d[arcCount];
			var tmpUVs = new Vector2d[arcCount];
			var ptStart = GetOutPosition(startIndex);
			var ptEnd = GetOutPosition(endIndex);
			var inPtStart = GetInPosition(startIndex);
			var inPtEnd = GetInPosition(endIndex);

			// Stores the arc's top point, centre and outer radius in the BarBase fields that
			// GetArcBarOutPt also writes.
			this.topPtWorld = VirtualSunHouseHelper.GetLineUpPt(ptStart, ptEnd, centerPt, heightM);
			this.arcCenterPtWorld = VirtualSunHouseHelper.GetArcCenterPt(ptStart, topPtWorld, ptEnd);
			this.outRadiusM = Vector2.Distance(arcCenterPtWorld, topPtWorld);

			double inRadiusM = outRadiusM - barWidthM;
			var xDirVector = new Vector2(1, 0);
			var startVector = ptStart - arcCenterPtWorld;
			var endVector = ptEnd - arcCenterPtWorld;

			var tempDegreesStartP = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xDirVector, startVector));
			var tempDegreesEndP = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xDirVector, endVector));
			if (tempDegreesStartP < tempDegreesEndP)
			{
				tempDegreesStartP = tempDegreesStartP + 360;
			}
			// Same start and end handling as GetArcBarOutPt, but the sweep is split into arcCount
			// / 4 = 32 steps instead of 4.
			var tempDegreesP = Math.Abs(tempDegreesStartP - tempDegreesEndP);

			// 角度等分
			var offsetDegreesP = tempDegreesP / (arcCount / 4);

			var inStartVector = inPtStart - arcCenterPtWorld;
			var inEndVector = inPtEnd - arcCenterPtWorld;

			var tempDegreesInStartP = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xDirVector, inStartVector));
			var tempDegreesInEndP = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(xDirVector, inEndVector));
			if (tempDegreesInStartP < tempDegreesInEndP)
			{
				tempDegreesInStartP = tempDegreesInStartP + 360;
			}
			var tempDegreesInP = Math.Abs(tempDegreesInStartP - tempDegreesInEndP);

			// 角度等分
			var offsetDegreesInP = tempDegreesInP / (arcCount / 4);

			// 按照顺时针方式计算矩形压条的四个点
			int index = 0;
			// Slices run from the start angle (i = 32) down to the end angle. Each slice covers
			// the angles at i and i - 1 on both the inner and outer arcs.
			for (int i = arcCount / 4; i > 0; i--)
			{
				var hudu = VirtualSunHouseHelper.ConvertDegreesToRadians(tempDegreesEndP + i * offsetDegreesP);
				var hudu2 = VirtualSunHouseHelper.ConvertDegreesToRadians(tempDegreesEndP + (i - 1) * offsetDegreesP);

				var hudu3 = VirtualSunHouseHelper.ConvertDegreesToRadians(tempDegreesInEndP + i * offsetDegreesInP);
				var hudu4 = VirtualSunHouseHelper.ConvertDegreesToRadians(tempDegreesInEndP + (i - 1) * offsetDegreesInP);

				var p1 = new Vector2d(inRadiusM * Math.Cos(hudu3), inRadiusM * Math.Sin(hudu3));
				var p2 = new Vector2d(outRadiusM * Math.Cos(hudu), outRadiusM * Math.Sin(hudu));
				var p3 = new Vector2d(inRadiusM * Math.Cos(hudu4), inRadiusM * Math.Sin(hudu4));
				var p4 = new Vector2d(outRadiusM * Math.Cos(hudu2), outRadiusM * Math.Sin(hudu2));
				// Per slice the order is inner at i, outer at i, outer at i-1, inner at i-1,
				// stored relative to centerPt.
				tmpVectices[index] = p1 + arcCenterPtWorld - centerPt;
				tmpVectices[index + 1] = p2 + arcCenterPtWorld - centerPt;
				tmpVectices[index + 2] = p4 + arcCenterPtWorld - centerPt;
				tmpVectices[index + 3] = p3 + arcCenterPtWorld - centerPt;

				// Each vertex's v is its radius times its angle in radians from the outer start
				// vector, which gives the arc length from the start side. For example, on an inner
				// radius of 1, a vertex 30 degrees from the start gets about 0.524.
				var xxx = new Vector2d(tmpVectices[index].x, tmpVectices[index].y) + centerPt - arcCenterPtWorld;
				var tmpAngle1 = (float)(inRadiusM * VirtualSunHouseHelper.ConvertDegreesToRadians(VirtualSunHouseHelper.AngleBetween(xxx, ptStart - arcCenterPtWorld)));
				var xxx2 = new Vector2d(tmpVectices[index + 1].x, tmpVectices[index + 1].y) + centerPt - arcCenterPtWorld;
				var tmpAngle2 = (float)(outRadiusM * VirtualSunHouseHelper.ConvertDegreesToRadians(VirtualSunHouseHelper.AngleBetween(xxx2, ptStart - arcCenterPtWorld)));
				var xxx3 = new Vector2d(tmpVectices[index + 2].x, tmpVectices[index + 2].y) + centerPt - arcCenterPtWorld;
				var tmpAngle3 = (float)(outRadiusM * VirtualSunHouseHelper.ConvertDegreesToRadians(VirtualSunHouseHelper.AngleBetween(xxx3, ptStart - arcCenterPtWorld)));
				var xxx4 = new Vector2d(tmpVectices[index + 3].x, tmpVectices[index + 3].y) + centerPt - arcCenterPtWorld;
				var tmpAngle4 = (float)(inRadiusM * VirtualSunHouseHelper.ConvertDegreesToRadians(VirtualSunHouseHelper.AngleBetween(xxx4, ptStart - arcCenterPtWorld)));

				// u is 1 on the inner arc and 0 on the outer arc, the reverse of the straight
				// bar's layout.
				tmpUVs[index] = new Vector2d(1, tmpAngle1);
				tmpUVs[index + 1] = new Vector2d(0, tmpAngle2);
				tmpUVs[index + 2] = new Vector2d(0, tmpAngle3);
				tmpUVs[index + 3] = new Vector2d(1, tmpAngle4);
				index += 4;
			}

			// Builds the outline: slot 1 of each slice walks the outer arc from start to end, and
			// the last slice also adds slot 2, the exact end point, giving 33 outer points.
			var tmpOuterVertices = new List<Vector3d>();
			int k = 0;
			for (int i = 0; i < 32; i++)
			{
				tmpOuterVertices.Add(tmpVectices[(k + 1)]);
				if (i == 31)
				{
					tmpOuterVertices.Add(tmpVectices[(k + 2)]);
				}
				k += 4;
			}
			// Walks the slices backward and takes slot 3, the inner point at i-1; on the first
			// slice it also adds slot 0, the inner start, giving 33 inner points from end to start
			// and 66 outline points in all.
			int tt = 31;
			int k2 = tmpVectices.Length - 4;
			for (int i = 0; i < 32; i++)
			{
				tmpOuterVertices.Add(tmpVectices[(k2 + 3)]);
				if (tt == 0)
				{
					tmpOuterVertices.Add(tmpVectices[(k2)]);
				}
				tt = tt - 1;
				k2 -= 4;
			}
			this.outLineVertices = tmpOuterVertices.ToArray();

			for (int i = 0; i < 128; i++)
			{
				normals[i] = Vector3d.back;
			}

			// 判断是否需要变换为3维显示
			if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
			{
				// Each of the 32 slices becomes a 24-vertex box: 768 vertices and 192 quads × 6 =
				// 1152 indices.
				arcCount = 768;
				faceTriCount = 1152;

				this.vertices = new Vector3d[arcCount];
				this.normals = new Vector3d[arcCount];
				this.triangles = new int[faceTriCount];
				this.uvs = new Vector2d[arcCount];

				// These offsets hold only z, since tmpVectices is already relative to centerPt.
				// The front face lies at zPos - halfZLength, matching the straight bar's front.
				var Z1 = new Vector3d(0, 0, zPos - halfZLength);
				var Z2 = new Vector3d(0, 0, zPos + halfZLength);

				var index1 = 0;
				var index2 = 0;
				while (index1 < tmpVectices.Length)
				{
					// Slots 0–3 are the front face in the 2D order. Slots 4–7 are the back face
					// with each pair swapped, which reverses its winding so it faces the other
					// way.
					this.vertices[index2] = tmpVectices[index1] + Z1;
					this.vertices[index2 + 1] = tmpVectices[index1 + 1] + Z1;
					this.vertices[index2 + 2] = tmpVectices[index1 + 2] + Z1;
					this.vertices[index2 + 3] = tmpVectices[index1 + 3] + Z1;

					this.vertices[index2 + 4] = tmpVectices[index1 + 1] + Z2;
					this.vertices[index2 + 5] = tmpVectices[index1] + Z2;
					this.vertices[index2 + 6] = tmpVectices[index1 + 3] + Z2;
					this.vertices[index2 + 7] = tmpVectices[index1 + 2] + Z2;

					// Side faces built from cap corners: 8–11 close the slice's radial edge at i,
					// 12–15 the radial edge at i-1, 16–19 the outer arc strip and 20–23 the inner
					// arc strip.
					this.vertices[index2 + 8] = this.vertices[index2 + 5];
					this.vertices[index2 + 9] = this.vertices[index2 + 4];
					this.vertices[index2 + 10] = this.vertices[index2 + 1];
					this.vertices[index2 + 11] = this.vertices[index2];

					this.vertices[index2 + 12] = this.vertices[index2 + 3];
					this.vertices[index2 + 13] = this.vertices[index2 + 2];
					this.vertices[index2 + 14] = this.vertices[index2 + 7];
					this.vertices[index2 + 15] = this.vertices[index2 + 6];

					this.vertices[index2 + 16] = this.vertices[index2 + 1];
					this.vertices[index2 + 17] = this.vertices[index2 + 4];
					this.vertices[index2 + 18] = this.vertices[index2 + 7];
					this.vertices[index2 + 19] = this.vertices[index2 + 2];

					this.vertices[index2 + 20] = this.vertices[index2 + 5];
					this.vertices[index2 + 21] = this.vertices[index2];
					this.vertices[index2 + 22] = this.vertices[index2 + 3];
					this.vertices[index2 + 23] = this.vertices[index2 + 6];

					// The back face reuses the front UVs in swapped order, and the four side faces
					// all copy the front face's UVs.
					this.uvs[index2] = tmpUVs[index1];
					this.uvs[index2 + 1] = tmpUVs[index1 + 1];
					this.uvs[index2 + 2] = tmpUVs[index1 + 2];
					this.uvs[index2 + 3] = tmpUVs[index1 + 3];

					this.uvs[index2 + 4] = tmpUVs[index1 + 1];
					this.uvs[index2 + 5] = tmpUVs[index1];
					this.uvs[index2 + 6] = tmpUVs[index1 + 3];
					this.uvs[index2 + 7] = tmpUVs[index1 + 2];

					this.uvs[index2 + 8] = this.uvs[index2];
					this.uvs[index2 + 9] = this.uvs[index2 + 1];
					this.uvs[index2 + 10] = this.uvs[index2 + 2];
					this.uvs[index2 + 11] = this.uvs[index2 + 3];

					this.uvs[index2 + 12] = this.uvs[index2];
					this.uvs[index2 + 13] = this.uvs[index2 + 1];
					this.uvs[index2 + 14] = this.uvs[index2 + 2];
					this.uvs[index2 + 15] = this.uvs[index2 + 3];

					this.uvs[index2 + 16] = this.uvs[index2];
					this.uvs[index2 + 17] = this.uvs[index2 + 1];
					this.uvs[index2 + 18] = this.uvs[index2 + 2];
					this.uvs[index2 + 19] = this.uvs[index2 + 3];

					this.uvs[index2 + 20] = this.uvs[index2];
					this.uvs[index2 + 21] = this.uvs[index2 + 1];
					this.uvs[index2 + 22] = this.uvs[index2 + 2];
					this.uvs[index2 + 23] = this.uvs[index2 + 3];
					index1 += 4;
					index2 += 24;
				}

				// Each slot gets a fixed axis normal regardless of the slice's angle on the arc.
				for (int i = 0; i < vertices.Length; i+=24)
				{
					normals[i] = Vector3d.back;
					normals[i + 1] = Vector3d.back;
					normals[i + 2] = Vector3d.back;
					normals[i + 3] = Vector3d.back;
					normals[i + 4] = Vector3d.forward;
					normals[i + 5] = Vector3d.forward;
					normals[i + 6] = Vector3d.forward;
					normals[i + 7] = Vector3d.forward;
					normals[i + 8] = Vector3d.left;
					normals[i + 9] = Vector3d.left;
					normals[i + 10] = Vector3d.left;
					normals[i + 11] = Vector3d.left;
					normals[i + 12] = Vector3d.right;
					normals[i + 13] = Vector3d.right;
					normals[i + 14] = Vector3d.right;
					normals[i + 15] = Vector3d.right;
					normals[i + 16] = Vector3d.up;
					normals[i + 17] = Vector3d.up;
					normals[i + 18] = Vector3d.up;
					normals[i + 19] = Vector3d.up;
					normals[i + 20] = Vector3d.down;
					normals[i + 21] = Vector3d.down;
					normals[i + 22] = Vector3d.down;
					normals[i + 23] = Vector3d.down;
				}
			}
			else
			{
				// 2D mode uses the 128 slice vertices and UVs directly; clones keep the stored
				// arrays separate from the local buffers.
				this.vertices = (Vector3d[])tmpVectices.Clone();
				this.uvs = (Vector2d[])tmpUVs.Clone();

				for (int i = 0; i < 128; i++)
				{
					normals[i] = Vector3d.back;
				}
			}

			// Shared by both modes because faceTriCount was set to match the vertex count: 192/6 ×
			// 4 = 128 and 1152/6 × 4 = 768. Each quad gets triangles (a,a+1,a+2) and (a+2,a+3,a).
			int index3 = 0;
			int index4 = 0;
			while (index3 < faceTriCount)
			{
				this.triangles[index3] = index4;
				this.triangles[index3 + 1] = index4 + 1;
				this.triangles[index3 + 2] = index4 + 2;
				this.triangles[index3 + 3] = index4 + 2;
				this.triangles[index3 + 4] = index4 + 3;
				this.triangles[index3 + 5] = index4;
				index3 += 6;
				index4 += 4;
			}
		}
	}

	/// <summary>
	/// 线条压条之间连接件的参数
	/// </summary>
	public class MullionBarPara
	{
		/// <summary>
		/// Plain value holder for a connector between two bars: the owning frame, the bars on
		/// either side, the connector type, two position vectors and the same height and width
		/// sizes used by the bars.
		/// </summary>
		public FrameBase frameBase;
		public BarBase minBar;
		public BarBase maxBar;
		public AnyBarType anyBarType;

		public Vector2 p1MVector;
		public Vector2 p2MVector;
		public double heightM;
		public double barWidthM;
		/// <summary>
		/// Copies the arguments into the fields without checks; _barPosition is stored as
		/// anyBarType.
		/// </summary>
		public MullionBarPara(FrameBase _frameBase, BarBase _minBar, BarBase _maxBar, AnyBarType _barPosition, 
			Vector2 _p1MVector, Vector2 _p2MVector, double _heightM, double _barWidthM)
		{
			this.frameBase = _frameBase;
			this.minBar = _minBar;
			this.maxBar = _maxBar;
			this.anyBarType = _barPosition;
			this.p1MVector = _p1MVector;
			this.p2MVector = _p2MVector;
			this.heightM = _heightM;
			this.barWidthM = _barWidthM;
		}
	}
}
