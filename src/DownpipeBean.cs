/*
 * Models a downpipe: a circular profile swept along a path of house vertices. It works out the
 * local frame where the sweep starts, using the house's bounds centre from SunHouseBean.Cur().
 * Angle turns that frame about the pipe's direction. Offset pushes the start point sideways along
 * the frame's z axis, 0.012 by default.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.UI.Dimension;
using SunHouse.Bean;
using UnityEngine;

public class DownpipeBean:SunHouseBaseBean
{
    public int Angle { get; set; }
	public float Offset { get; set; }

    public List<Vector3> Profile { get; set; }
    public List<SunHouseVertexBean> Path { get; set; }

    public DownpipeBean()
    {
        Angle = 0;
        Offset = 0.012f;
    }

	public DownpipeBean(List<Vector3> profile, List<SunHouseVertexBean> path,int Angle = 0,float offset = 0.012f)
	{
		Profile = profile;
		Path = path;
		this.Angle = Angle;
		this.Offset = offset;
	}

	public DownpipeBean(List<SunHouseVertexBean> path)
	{
		Path = path;
		SetDefaultProfile();
		Angle = 0;
		Offset = 0.012f;
	}

    /// <summary>
    /// A path or profile needs at least two points to count as valid.
    /// </summary>
    public bool IsPathValid()
    {
        if (Path != null && Path.Count > 1)
        {
            return true;
        }

        return false;
    }

    public bool IsProfileValid()
    {
        if (Profile != null && Profile.Count > 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds 30 points at 12° steps, which is a full circle of radius 0.08 centred 0.10 above the
    /// origin. i=0 gives (0.08, 0.10, 0). The list is then reversed to invert its winding order.
    /// </summary>
    public void SetDefaultProfile()
	{
		double rad = 12 * 2 * Math.PI / 360f;
		Profile = new List<Vector3>();
		for (int i = 0; i < 30; i++)
		{
			float t = (float)rad * i;
			Profile.Add(new Vector3(Mathf.Cos(t) * 0.08f, Mathf.Sin(t) * 0.08f, 0) + Vector3.up * 0.10f);
		}
		Profile.Reverse();
	}

	/// <summary>
	/// The vertex path is first turned into points by the current house with a 0.2 parameter. z is
	/// the horizontal perpendicular toward the house centre, turned by Angle about the pipe's
	/// direction. Unlike the flume frame, y here is neither forced upward nor normalised.
	/// </summary>
	public List<Vector3> GetCoordinate()
	{
		List<Vector3> xingcai = SunHouseBean.Cur().GetPathFromVertexPath(Path, 0.2f);

		Vector3 normalized = (xingcai[1] - xingcai[0]).normalized;
		Vector3 z = Vector3.zero;
		Vector3 y = Vector3.zero;

		Vector3 center = SunHouseBean.Cur().GetBounds().center;
		//垂直于
		Vector3 verticalPoint = DimensionLineUtil.GetVerticallineOnLine(new Vector3(xingcai[0].x, 0, xingcai[0].z),
			new Vector3(xingcai[1].x, 0, xingcai[1].z), new Vector3(center.x, 0, center.z));
		z = new Vector3(verticalPoint.x, 0, verticalPoint.z).normalized;
        z = z.RotateAround(normalized, Angle).normalized;
		if (Vector3.Angle(normalized, z) < 0.01)
		{
			z = Vector3.Cross(Vector3.up, normalized).normalized;
		}
		y = Vector3.Cross(normalized, z);
		return new List<Vector3>()
		{
			xingcai[0] + z*Offset,z,y,normalized
		};
	}

	/// <summary>
	/// Returns null, not an empty list, when the path is missing or empty.
	/// </summary>
	public List<Vector3> GetVector3Path()
	{
		if (Path == null || Path.Count < 1)
		{
			return null;
		}
		List<Vector3> v3Path = new List<Vector3>();
		Path.ForEach(v =>
		{
			v3Path.Add(v.Point);
		});

		return v3Path;
	}
}
