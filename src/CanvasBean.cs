/*
 * Holds the 2D floor-plan drawing as a list of lines whose endpoints are shared vertex objects.
 * Adding or deleting a line also pushes the opposite action to UndoRedoManager and dispatches
 * events, so line views and the snapping grid stay in step. Touch points are snapped onto nearby
 * vertex coordinates before vertices are looked up or created. Vertices are not stored anywhere on
 * their own; they exist only as endpoints of lines in CanvasLineBeans.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using UndoMethods;
using UnityEngine;

public class CanvasBean
{
	private const float AdsorptionDistance = 0.2f;
	public List<CanvasLineBean> CanvasLineBeans;
	/// <summary>
	/// When set and LockLine is true, the next touch point is constrained to a horizontal or
	/// vertical line through this vertex.
	/// </summary>
	public CanvasVertexBean LastVertex = null;
	public bool LockLine = true;
	public CanvasBean()
	{
		this.CanvasLineBeans = new List<CanvasLineBean>();
	}
	public void Clear()
	{
		// Copies the list first, because DelLine removes from CanvasLineBeans while the loop runs;
		// all the deletions share one UndoTransaction.
		using (new UndoTransaction("清空之前的绘制"))
		{
			List<CanvasLineBean> lines = new List<CanvasLineBean>();
			this.CanvasLineBeans.ForEach(delegate (CanvasLineBean line)
			{
				lines.Add(line);
			});
			for (int i = 0; i < lines.Count; i++)
			{
				this.DelLine(lines[i]);
			}
		}
	}

	/// <summary>
	/// Closes the polygon by appending the first point to the caller's own list, so n points give n
	/// lines. The list needs at least one point. Repeated points reuse the same vertex object
	/// through GetOrCreateVertex.
	/// </summary>
	public void InitDataFromTmp(List<Vector3> list)
	{
		list.Add(list[0]);
		for (int i = 0; i < list.Count - 1; i++)
		{
			Vector3 point = list[i];
			Vector3 point2 = list[i + 1];
			CanvasVertexBean start = this.GetOrCreateVertex(point);
			CanvasVertexBean end = this.GetOrCreateVertex(point2);
			CanvasLineBean line = new CanvasLineBean
            {
                Start = start,
                End = end
            };
			this.AddLine(line);
		}
	}

	public List<CanvasVertexBean> GetAllVertex()
	{
		List<CanvasVertexBean> ret = new List<CanvasVertexBean>();
		this.CanvasLineBeans.ForEach(delegate (CanvasLineBean line)
		{
			if (!ret.Contains(line.Start))
			{
				ret.Add(line.Start);
			}
			if (!ret.Contains(line.End))
			{
				ret.Add(line.End);
			}
		});
		return ret;
	}

	public List<Vector3> GetVector3s()
	{
		List<Vector3> ret = new List<Vector3>();
		this.GetAllVertex().ForEach(delegate (CanvasVertexBean vertex)
		{
			ret.Add(vertex.Point);
		});
		return ret;
	}

	/// <summary>
	/// Looks for an exact match with any endpoint of an existing line, so that connected lines
	/// share one vertex object. A new vertex is not stored until a line using it is added.
	/// </summary>
	public CanvasVertexBean GetOrCreateVertex(Vector3 point)
	{
		CanvasLineBean canvasLineBean = this.CanvasLineBeans.Find((CanvasLineBean itr) => itr.Contains(point));
		if (canvasLineBean != null)
		{
			if (canvasLineBean.Start.Point == point)
			{
				return canvasLineBean.Start;
			}
			return canvasLineBean.End;
		}
		else
		{
			return new CanvasVertexBean(point);
		}
	}

	public CanvasVertexBean GetVertexInTouch(Vector3 point)
	{
		if (this.LastVertex == null)
		{
			return this.GetVertexInTouchWhenNormal(point);
		}
		if (this.LockLine)
		{
			return this.GetVertexInTouchWhenLockLine(point);
		}
		return this.GetVertexInTouchWhenNormal(point);
	}

	private CanvasVertexBean GetVertexInTouchWhenLockLine(Vector3 point)
	{
		// Keeps whichever axis moved more from the last vertex and snaps only that one. For
		// example, last (0,0,0) and touch (3,0,1): dx 3 is greater than dz 1, so z stays 0 and
		// only x is snapped.
		float dx = Mathf.Abs(point.x - this.LastVertex.Point.x);
		float dz = Mathf.Abs(point.z - this.LastVertex.Point.z);
		if (dx > dz)
		{
			float x = this.GetXAdsorption(point.x, null);
			float z = this.LastVertex.Point.z;
			return this.GetOrCreateVertex(new Vector3(x, 0f, z));
		}
		float z2 = this.GetZAdsorption(point.z, null);
		float x2 = this.LastVertex.Point.x;
		return this.GetOrCreateVertex(new Vector3(x2, 0f, z2));
	}

	private CanvasVertexBean GetVertexInTouchWhenNormal(Vector3 point)
	{
		float x = this.GetXAdsorption(point.x, null);
		float z = this.GetZAdsorption(point.z, null);
		return this.GetOrCreateVertex(new Vector3(x, 0f, z));
	}

	/// <summary>
	/// Collects x plus every vertex x within 0.2 (the same as AdsorptionDistance) and lets
	/// AdsorptionUtil choose the result from that list; GetZAdsorption does the same on z.
	/// </summary>
	public float GetXAdsorption(float x, List<CanvasVertexBean> vertexs = null)
	{
		if (vertexs == null)
		{
			vertexs = this.GetAllVertex();
		}
		List<float> xList = new List<float>
		{
			x
		};
		vertexs.ForEach(delegate (CanvasVertexBean vertex)
		{
			float dx = Mathf.Abs(vertex.Point.x - x);
			if (dx < 0.2f)
			{
				xList.Add(vertex.Point.x);
			}
		});
		return this.GetAdsorption(x, xList);
	}

	public float GetZAdsorption(float z, List<CanvasVertexBean> vertexs = null)
	{
		if (vertexs == null)
		{
			vertexs = this.GetAllVertex();
		}
		List<float> zList = new List<float>
		{
			z
		};
		vertexs.ForEach(delegate (CanvasVertexBean vertex)
		{
			float dz = Mathf.Abs(vertex.Point.z - z);
			if (dz < 0.2f)
			{
				zList.Add(vertex.Point.z);
			}
		});
		return this.GetAdsorption(z, zList);
	}

	private float GetAdsorption(float value, List<float> list)
	{
		return AdsorptionUtil.GetAdsorption(value, list);
	}

	/// <summary>
	/// The undo entry pushed here deletes the line again. The Create event goes to
	/// CreateCanvasLineCommand, which builds the line view, and UpdateGrid sends all vertex points.
	/// </summary>
	public void AddLine(CanvasLineBean line)
	{
		UndoRedoManager.Instance().Push(delegate (CanvasLineBean delLine)
		{
			this.DelLine(delLine);
		}, line, "删除线");

		this.CanvasLineBeans.Add(line);
		App.Dispatch(new CanvasLineEvent(CanvasLineEvent.Type.Create, line));
		App.Dispatch(new CanvasEvent(CanvasEvent.Type.UpdateGrid, this.GetVector3s()));
	}

	/// <summary>
	/// The undo entry pushed here re-adds the line. The Remove event makes the matching
	/// CanvasLineMediator dispose its view.
	/// </summary>
	public void DelLine(CanvasLineBean line)
	{
		UndoRedoManager.Instance().Push(delegate (CanvasLineBean addLine)
		{
			this.AddLine(addLine);
		}, line, "添加线");

		this.CanvasLineBeans.Remove(line);
		App.Dispatch(new CanvasLineEvent(CanvasLineEvent.Type.Remove, line));
		App.Dispatch(new CanvasEvent(CanvasEvent.Type.UpdateGrid, this.GetVector3s()));
	}

	/// <summary>
	/// Returns the first line hit within 0.3 units whose nearest point is not one of its endpoints.
	/// </summary>
	public CanvasLineBean HitLine(Vector3 point)
	{
		return this.CanvasLineBeans.Find((CanvasLineBean line) => line.Hit(point));
	}

	public CanvasVertexBean HitVertex(Vector3 point)
	{
		// Picks the first vertex closer than 0.1 units.
		return this.GetAllVertex().Find((CanvasVertexBean itr) => Vector3.Distance(point, itr.Point) < 0.1f);
	}

	public void MoveVertex(CanvasVertexBean vertex, Vector3 target)
	{
	}

	private List<CanvasLineBean> FindLinesByVertex(CanvasVertexBean vertex)
	{
		return this.CanvasLineBeans.FindAll((CanvasLineBean itr) => itr.Contains(vertex));
	}

	private bool IsAloneVertex(CanvasVertexBean vertex)
	{
		return this.FindLinesByVertex(vertex).Count == 1;
	}

	/// <summary>
	/// True only when every vertex ends exactly two lines. A triangle of three lines passes, and a
	/// single open line fails because its ends have one line each.
	/// </summary>
	public bool IsClose()
	{
		if (this.CanvasLineBeans.Count == 0)
		{
			return false;
		}
		List<CanvasVertexBean> vertexs = this.GetAllVertex();
		for (int i = 0; i < vertexs.Count; i++)
		{
			if (this.FindLinesByVertex(vertexs[i]).Count != 2)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Does nothing when moveVertex is not on line. All point updates share one UndoTransaction.
	/// </summary>
	public void ChangeLineLen(CanvasLineBean line, CanvasVertexBean moveVertex, float len)
	{
		if (!line.Contains(moveVertex))
		{
			return;
		}
		using (new UndoTransaction("更改长度"))
		{
			CanvasVertexBean staticVertex = line.GetOtherVertex(moveVertex);
			Vector3 dir = (moveVertex.Point - staticVertex.Point).normalized;
			// The change is measured before the move. For example, a line from (0,0,0) to (4,0,0)
			// with moveVertex at (4,0,0) and len 6 gives an offset of (2,0,0), moving the vertex
			// to (6,0,0).
			Vector3 offset = dir * (len - line.Len());
			moveVertex.UpdatePoint(moveVertex.Point + offset);
			List<CanvasLineBean> NeedUpdate = this.CanvasLineBeans.FindAll((CanvasLineBean itr) => itr.Contains(moveVertex));
			NeedUpdate.Remove(line);
			for (int i = 0; i < NeedUpdate.Count; i++)
			{
				CanvasLineBean line2 = NeedUpdate[i];
				CanvasVertexBean vertex = line2.GetOtherVertex(moveVertex);
				// The angle is measured after moveVertex has moved. A neighbour lying straight on
				// past moveVertex (about 180 degrees) is left in place, so that line only
				// stretches; every other neighbour is shifted by the same offset, so its direction
				// is kept.
				float angle = Vector3.Angle(vertex.Point - moveVertex.Point, staticVertex.Point - moveVertex.Point);
				if (Mathf.Abs(angle - 180f) > 1f)
				{
					vertex.UpdatePoint(vertex.Point + offset);
				}
			}
		}
	}
}
