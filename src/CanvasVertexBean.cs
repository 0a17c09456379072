/*
 * Models a point of the drawing that can be shared by several lines. Moving it is recorded for
 * undo and announced through UpdateCanvasVertexEvent, which the line mediators use to redraw.
 * Equality through == compares positions, while Equals and GetHashCode defer to the base class.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using SunHouse.Event;
using UnityEngine;
using UndoMethods;

public class CanvasVertexBean : SunHouseBaseBean
{
	public Vector3 Point;

	public CanvasVertexBean(Vector3 point)
	{
		this.Point = point;
	}

	public void UpdatePoint(Vector3 point)
	{
		// Undoing calls UpdatePoint with the old position, so it dispatches the same update event
		// as a normal move.
		UndoRedoManager.Instance().Push(delegate (Vector3 p)
		{
			this.UpdatePoint(p);
		}, Point, "更新点");

		this.Point = point;
		App.Dispatch(new UpdateCanvasVertexEvent(UpdateCanvasVertexEvent.Type.UpdateCanvasVertex, this));
	}

	public override int GetHashCode()
	{
		return base.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		return base.Equals(obj);
	}

	public static bool operator == (CanvasVertexBean lhs, CanvasVertexBean rhs)
	{
		if (System.Object.ReferenceEquals(lhs, rhs))
		{
			return true;
		}
		if (System.Object.ReferenceEquals(lhs, null) || System.Object.ReferenceEquals(rhs, null))
		{
			return false;
		}
		// Two different vertex objects at the same position count as equal here.
		return lhs.Point == rhs.Point;
	}

	public static bool operator !=(CanvasVertexBean lhs, CanvasVertexBean rhs)
	{
		return !(lhs == rhs);
	}
}
