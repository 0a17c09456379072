/*
 * Event for the canvas view: tip display, removal and grid updates. Each constructor fills the
 * fields of one kind of event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CanvasEvent : BaseEvent
{
	public Vector3 TipPoint;
	public bool ShowXLine = false;
	public bool ShowZLine = false;
	public bool ShowPoint = false;
	public List<Vector3> CustomPoints;
	public List<Vector3> Grid;

	public enum Type
	{
		ShowTip,
		HideTip,
		Remove,
		ShowCustomTip,
		UpdateGrid
	}

	public CanvasEvent(Enum type) : base(type)
	{
	}

	/// <summary>
	/// Used for ShowCustomTip, where CustomPoints replaces the x and z guide lines.
	/// </summary>
	public CanvasEvent(Enum type, Vector3 point, bool showPoint, List<Vector3> points) : base(type)
	{
		this.TipPoint = point;
		this.ShowPoint = showPoint;
		this.CustomPoints = points;
	}

	/// <summary>
	/// Used for ShowTip; the point and both guide lines are shown unless turned off.
	/// </summary>
	public CanvasEvent(Enum type, Vector3 point, bool showPoint = true, bool showx = true, bool showz = true) : base(type)
	{
		this.TipPoint = point;
		this.ShowPoint = showPoint;
		this.ShowXLine = showx;
		this.ShowZLine = showz;
	}

	/// <summary>
	/// Used for UpdateGrid, with every vertex position of the drawing.
	/// </summary>
	public CanvasEvent(Enum type, List<Vector3> points) : base(type)
	{
		this.Grid = points;
	}
}
