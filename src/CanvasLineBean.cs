/*
 * Models one drawn segment between two shared vertices, along with the wall settings used to build
 * a WallBean from it. It gives the geometry used by hit tests and by the view, and splits itself
 * into equal pieces for the Daduan command.
 */
using System;
using System.Collections.Generic;
using SunHouse.Bean;
using UnityEngine;

public class CanvasLineBean
{
	private const float Thick = 0.1f;

	public CanvasVertexBean Start;

	public CanvasVertexBean End;

	public bool Select = false;

	/// <summary>
	/// A wall is built only when both height and thickness are greater than zero; otherwise
	/// CreateWall returns null.
	/// </summary>
	public float WallHeight = 0;
	public bool WallCenter = false;
	public float WallThick = 0.24f;

	private bool NeedCreateWall()
	{
		return WallHeight > 0 && WallThick > 0;
	}

	public WallBean CreateWall()
	{
		if (!NeedCreateWall())
		{
			return null;
		}
		return new WallBean()
		{
			Start = Start.Point,
			End = End.Point,
			Thick = WallThick,
			Center = WallCenter,
			Height = WallHeight
		};
	}
	public bool Contains(Vector3 point)
	{
		return this.Start.Point == point || this.End.Point == point;
	}

	
	/// <summary>
	/// Uses the CanvasVertexBean == operator, which compares Point values, so another vertex object
	/// at the same position also matches.
	/// </summary>
	public bool Contains(CanvasVertexBean canvasVertex)
	{
		return this.Start == canvasVertex || this.End == canvasVertex;
	}

	public float Len()
	{
		return Vector3.Distance(this.Start.Point, this.End.Point);
	}

	/// <summary>
	/// Points from End to Start.
	/// </summary>
	public Vector3 Dir()
	{
		return this.Start.Point - this.End.Point;
	}

	public List<Vector3> GetRectPoints()
	{
		// Rotates the direction 90 degrees about Y to get the side normal, then offsets each side
		// by half of Thick (0.05). The points go around the outline: start, start side, end side,
		// end, end other side, start other side.
		Vector3 dir = Quaternion.Euler(0f, 90f, 0f) * this.Dir();
		Vector3 offset = dir.normalized * CanvasLineBean.Thick / 2f;
		Vector3 p = this.Start.Point;
		Vector3 p2 = p + offset;
		Vector3 p3 = this.End.Point;
		Vector3 p4 = p3 + offset;
		Vector3 p5 = p3 - offset;
		Vector3 p6 = p - offset;
		return new List<Vector3>
		{
			p,
			p2,
			p4,
			p3,
			p5,
			p6
		};
	}

	private Dest.Math.Segment3 GetSegment3()
	{
		return new Dest.Math.Segment3(this.Start.Point, this.End.Point);
	}

	public bool Hit(Vector3 point)
	{
		Vector3 closestPoint;
		Dest.Math.Segment3 segment = this.GetSegment3();
		float dist = Dest.Math.Distance.Point3Segment3(ref point, ref segment, out closestPoint);
		// A click whose nearest point is an endpoint does not count as a line hit; points near the
		// ends are left to vertex hits.
		return !this.Contains(closestPoint) && dist < 0.3f;
	}

	public bool ProjectInLine(Vector3 point, out Vector3 closestPoint)
	{
		Dest.Math.Segment3 segment = this.GetSegment3();
		float dist = Dest.Math.Distance.Point3Segment3(ref point, ref segment, out closestPoint);
		return !this.Contains(closestPoint);
	}

	/// <summary>
	/// Splits the line into count equal pieces, starting from End and walking toward Start. For
	/// example, End (0,0,0), Start (4,0,0) and count 2 give points at x 0, 2 and 4. These go
	/// through the current canvas's GetOrCreateVertex, so the two ends reuse the existing vertex
	/// objects. Every piece copies the wall settings.
	/// </summary>
	public List<CanvasLineBean> Daduan(int count)
	{
		float len = this.Len() / (float)count;
		Vector3 dir = this.Dir().normalized;
		List<CanvasLineBean> ret = new List<CanvasLineBean>();
		List<CanvasVertexBean> vertexs = new List<CanvasVertexBean>();
		for (int i = 0; i < count + 1; i++)
		{
			Vector3 point = this.End.Point + dir * (float)i * len;
			vertexs.Add(SunHouseBean.Cur().CanvasBean.GetOrCreateVertex(point));
		}
		for (int j = 0; j < vertexs.Count - 1; j++)
		{
			CanvasLineBean canvasLineBean = new CanvasLineBean
			{
				Start = vertexs[j],
				End = vertexs[j + 1],
				WallHeight = this.WallHeight,
				WallThick = this.WallThick,
				WallCenter = this.WallCenter,
			};
			ret.Add(canvasLineBean);
		}
		return ret;
	}

	public CanvasVertexBean GetOtherVertex(CanvasVertexBean vertex)
	{
		if (this.Start == vertex)
		{
			return this.End;
		}
		return this.Start;
	}
}
