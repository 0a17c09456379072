/*
 * JSON shapes for a mobile layout: JsonMobileCCData holds the frames and the join bars. Each
 * constructor turns the Vector3 points it receives into Vector2 values by dropping z.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class JsonFoldLeaf
{
	public Vector2 p1;
	public Vector2 p2;
	public int leftCount;
	public int rightCount;
	public int openMethod;
	public Assets.Scripts.Comm.BarJoinType barJoinType;

	/// <summary>
	/// The join type arrives as _frameJoinType but is stored as a BarJoinType in barJoinType.
	/// Nothing checks leftCount or rightCount against the points.
	/// </summary>
	public JsonFoldLeaf(Vector3 p1MM, Vector3 p2MM, int _leftCount, int _rightCount, int _openMethod, Assets.Scripts.Comm.BarJoinType _frameJoinType)
	{
		p1 = new Vector2(p1MM.x, p1MM.y);
		p2 = new Vector2(p2MM.x, p2MM.y);
		leftCount = _leftCount;
		rightCount = _rightCount;
		openMethod = _openMethod;
		barJoinType = _frameJoinType;
	}
}

[Serializable]
public class JsonJoinBar
{
	public Vector2 p1;
	public Vector2 p2;
	public int type;
	public float cornerAngle;

	[SerializeField]
	public List<string> UpGuidGroup;

	[SerializeField]
	public List<string> DownGuidGroup;

	[SerializeField]
	public List<string> LeftGuidGroup;

	[SerializeField]
	public List<string> RightGuidGroup;

	/// <summary>
	/// All four guid group lists start empty rather than null, so callers can add to them straight
	/// away; the z of both points is discarded.
	/// </summary>
	public JsonJoinBar(Vector3 p1MM, Vector3 p2MM, int _type, float _cornerAngle)
	{
		p1 = new Vector2(p1MM.x, p1MM.y);
		p2 = new Vector2(p2MM.x, p2MM.y);
		type = _type;
		cornerAngle = _cornerAngle;
		UpGuidGroup = new List<string>();
		DownGuidGroup = new List<string>();
		LeftGuidGroup = new List<string>();
		RightGuidGroup = new List<string>();
	}
}

[Serializable]
public class JsonMobileCCData
{
	[SerializeField]
	public List<JsonFrameStruct> FrameList;

	[SerializeField]
	public List<JsonJoinBar> JoinBarList;

	/// <summary>
	/// Keeps both lists by reference, with no copying and no null checks.
	/// </summary>
	public JsonMobileCCData(List<JsonFrameStruct> frameList, List<JsonJoinBar> _joinBarList)
	{
		FrameList = frameList;
		JoinBarList = _joinBarList;
	}
}
