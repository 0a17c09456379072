/*
 * Creates a length dimension between two clicked vertices and selects existing dimensions when
 * they are clicked. The first vertex click highlights and stores the start vertex. The second
 * click restores its material and, if it is a different vertex, builds a LengthDimensionBean. Its
 * offset directions come from three helpers: axis directions pointing away from the house bounds
 * center, directions for axis planes, and the outward normals of house planes that contain both
 * points. The three lists are merged, and directions within 0.05 of each other count as one.
 */
using Assets.Scripts.App.Core;
using SunHouse.Event;
using SunHouse.View;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SunHouse.Bean;
using Assets.Scripts.UI.Dimension;

public class OpLengthDimension : MonoBehaviour {
    /// <summary>
    /// True while a start vertex has been picked and is waiting for its end vertex.
    /// </summary>
    bool isFind;
    SunHouseVertexView startVertex;
    SunHouseVertexView endVertex;
    // Use this for initialization
    void Start () {
        isFind = false;
    }

    private void Awake()
    {
        isFind = false;
    }

    private void OnEnable()
    {
        App.Dispatch(new VertexVisibleEvent(VertexVisibleEvent.Type.VertexVisible, true));
    }

    void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Raycast up to 1000 units against all layers.
            if (Physics.Raycast(ray, out hit,1000))
            {
                if (hit.collider.GetComponentInParent<SunHouseVertexView>()!=null)
                {
                    if (isFind)
                    {

                       endVertex = hit.collider.GetComponentInParent<SunHouseVertexView>();
                        startVertex.SetMaterial("Material/Point");
                        isFind = false;
                        // Clicking the start vertex again cancels without creating a dimension.
                        if (endVertex!=startVertex)
                        {
                            DrawDimension();
                        }      
                    }
                    else {
                        startVertex = hit.collider.GetComponentInParent<SunHouseVertexView>();
                        startVertex.SetMaterial("Material/DepenPoint");
                        isFind = true;
                    }
                }

                // Checked separately from the vertex branch: clicking a dimension opens its
                // attributes and selects it.
                if(hit.collider.GetComponentInParent<LengthDimensionView>()!=null)
                {

                    LengthDimensionBean bean = hit.collider.GetComponentInParent<LengthDimensionView>().Bean;
                    AttributeView view = UIManager<AttributeView>.ShowView();
                    view.ShowDimensionAttribute();
                    view.UpdateDimensionAttribute(bean);

                    App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
                    App.Dispatch(new SelectEvent(SelectEvent.Type.SelectLengthDimension, bean));
                }
            }
            else
            {
                // A click on empty space clears the selection, unless the pointer is over UI. A
                // pending start vertex stays highlighted and still waits for its partner.
                if (!FairyGUI.Stage.isTouchOnUI)
                {
                    App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
                }
            }

          


        }
    }

    void DrawDimension()
    {


        List<Vector3> dirs = GetOffsetDirections();

        // When both endpoints lie on the ground (|y| < 0.01), every direction gets 0.1 added to y,
        // so (0,0,1) becomes (0,0.1,1). The result is not normalized again.
        if (Mathf.Abs(startVertex.SunHouseVertexBean.Point.y)<0.01&&Mathf.Abs(endVertex.SunHouseVertexBean.Point.y) < 0.01)
        {
            for (int i = 0; i < dirs.Count; i++)
            {
                dirs[i] = new Vector3(dirs[i].x, dirs[i].y + 0.1f, dirs[i].z);
            }
        }

        LengthDimensionBean lengthDimensionBean = new LengthDimensionBean(
            startVertex.SunHouseVertexBean, endVertex.SunHouseVertexBean,
          dirs,0,1,1,1,30,0,0);
        SunHouseBean.Cur().AddDimension(lengthDimensionBean);
        //选中当前创建的标注
        App.Schedule.ScheduleByFrameOnce(2, () =>
        {
            App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
            App.Dispatch(new SelectEvent(SelectEvent.Type.SelectLengthDimension, lengthDimensionBean));
        });
    }
    /// <summary>
    /// 获取标注的偏移方向
    /// </summary>
    /// <returns></returns>
    public List<Vector3> GetOffsetDirections()
    {
        List<Vector3> offsetDirections = new List<Vector3>();
  

        offsetDirections.AddRange(GetAxisDirections());
        offsetDirections.AddRange(GetAxisPlaneDirections());
        offsetDirections.AddRange(GetHousePlaneDirections());
        // The comparer treats directions less than 0.05 apart as equal, so an axis direction
        // (0,0,1) and an outward plane normal (0,0,1) become a single entry.
        return offsetDirections.Distinct(new Vector3Compare()).ToList();
	}

	/// <summary>
	/// 获取轴方向的偏移向量
	/// </summary>
	/// <returns></returns>
	public List<Vector3> GetAxisDirections()
	{
		Vector3 centerPoint = SunHouseBean.Cur().GetBounds().center;

		Vector3 start = startVertex.SunHouseVertexBean.Point;

		Vector3 end = endVertex.SunHouseVertexBean.Point;

		Vector3 lineCenterPoint = (start + end) / 2;

		List<Vector3> offsetDirections;

		Vector3 diff_direct = (start - end).normalized;

		// A line along x (y and z of its direction both under 0.05) gets two perpendicular
		// offsets. For each pair, the direction whose unit step from the midpoint ends farther
		// from the house center is chosen. Example: center (0,1,0), midpoint (0,0,2): forward
		// gives 3.16 against 1.41 for back, so forward is chosen; down gives 2.83 against 2 for
		// up, so down is chosen.
		if (Mathf.Abs(diff_direct.y) < 0.05f && Mathf.Abs(diff_direct.z) < 0.05f)//x轴向
		{
			offsetDirections = new List<Vector3>
			{
				Vector3.Distance(centerPoint,Vector3.forward + lineCenterPoint)> Vector3.Distance(centerPoint,Vector3.back + lineCenterPoint)?Vector3.forward:Vector3.back,
				Vector3.Distance(centerPoint,Vector3.up + lineCenterPoint)>Vector3.Distance(centerPoint,Vector3.down + lineCenterPoint)?Vector3.up:Vector3.down
			};
		}
		else if (Mathf.Abs(diff_direct.x) < 0.05f && Mathf.Abs(diff_direct.z) < 0.05f)//y轴向
		{

			offsetDirections = new List<Vector3>
			{
				Vector3.Distance(centerPoint,Vector3.right + lineCenterPoint)> Vector3.Distance(centerPoint,Vector3.left + lineCenterPoint)?Vector3.right:Vector3.left,
				Vector3.Distance(centerPoint,Vector3.forward + lineCenterPoint)>Vector3.Distance(centerPoint,Vector3.back + lineCenterPoint)?Vector3.forward:Vector3.back
			};
		}
		else if (Mathf.Abs(diff_direct.y) < 0.05f && Mathf.Abs(diff_direct.x) < 0.05f)//z轴向
		{

			offsetDirections = new List<Vector3>
			{
				Vector3.Distance(centerPoint,Vector3.right + lineCenterPoint)> Vector3.Distance(centerPoint,Vector3.left + lineCenterPoint)?Vector3.right:Vector3.left,
				Vector3.Distance(centerPoint, Vector3.up + lineCenterPoint) > Vector3.Distance(centerPoint, Vector3.down + lineCenterPoint) ? Vector3.up : Vector3.down,
			};
		}
		else
		{
			// A slanted line that matches no axis gets no axis directions.
			offsetDirections = new List<Vector3>();
		}
		return offsetDirections;
	}

	/// <summary>
	/// 获取轴平面方向的偏移向量
	/// </summary>
	/// <returns></returns>
	public List<Vector3> GetAxisPlaneDirections()
	{
		Vector3 centerPoint = SunHouseBean.Cur().GetBounds().center;

		Vector3 start = startVertex.SunHouseVertexBean.Point;

		Vector3 end = endVertex.SunHouseVertexBean.Point;

		List<Vector3> offsetDirections;

		Vector3 lineCenterPoint = (start + end) / 2;

		Vector3 diff_direct = (start - end).normalized;


        //如果这个点在XZ平面则只有垂直与XZ平面的方向            
        if (Mathf.Abs(start.y) < 0.05f && Mathf.Abs(end.y) < 0.05f)
        {
            return new List<Vector3>() { DimensionLineUtil.GetVerticallineOnLine(start, end, Vector3.zero).normalized };
        }

        // Each test here checks only one component, and the first match wins. So a line along y or
        // z, whose x is also near 0, takes this branch and gets right or left.
        if (Mathf.Abs(diff_direct.x) < 0.05f)//x轴向
        {
            offsetDirections = new List<Vector3>
            {
                Vector3.Distance(centerPoint,Vector3.right + lineCenterPoint) > Vector3.Distance(centerPoint,Vector3.left + lineCenterPoint)?Vector3.right:Vector3.left
            };
        }
		else if (Mathf.Abs(diff_direct.y) < 0.05f)//y轴向
		{
			// A line with no vertical component gets up or down, plus the normalized vector from
			// DimensionLineUtil for the point at the origin raised to the start's height.
			offsetDirections = new List<Vector3>
			{
				Vector3.Distance(centerPoint, Vector3.up + lineCenterPoint) > Vector3.Distance(centerPoint, Vector3.down + lineCenterPoint) ? Vector3.up : Vector3.down,
                DimensionLineUtil.GetVerticallineOnLine(start,end,new Vector3(0,start.y,0)).normalized
            };
		}
		else if (Mathf.Abs(diff_direct.z) < 0.05f)//z轴向
		{

			offsetDirections = new List<Vector3>
			{
				Vector3.Distance(centerPoint,Vector3.forward+ lineCenterPoint) > Vector3.Distance(centerPoint,Vector3.back + lineCenterPoint)?Vector3.forward:Vector3.back,
			};
		}
		else
		{
			offsetDirections = new List<Vector3>();
		}
		return offsetDirections;
	}
    /// <summary>
    /// 获取房屋平面偏移向量
    /// </summary>
    /// <returns></returns>
    public List<Vector3> GetHousePlaneDirections()
	{
		Vector3 start = startVertex.SunHouseVertexBean.Point;

		Vector3 end = endVertex.SunHouseVertexBean.Point;

		List<Vector3> housePlaneDirections = new List<Vector3>();

		// Finds house planes that contain both endpoints. Every plane that has an outward normal
		// adds it.
		List<SunHousePlaneBean> housePalnes = SunHouseBean.Cur().FindPlaneByPoints(new List<Vector3>() { start, end });

		housePalnes.ForEach(p =>
		{
			if (p.GetPlaneOutsideNormal() != null)
			{
				housePlaneDirections.Add(p.GetPlaneOutsideNormal().Value);
			}
		});
		// When two or more planes share the edge, the midpoint of the first two normals is also
		// added. Example: (1,0,0) and (0,0,1) give (0.5,0,0.5), pointing out of the corner
		// diagonally. Lerp does not normalize, so its length is about 0.707.
		if (housePalnes.Count > 1)
		{
			if (housePalnes[0].GetPlaneOutsideNormal() != null)
			{
				if (housePalnes[1].GetPlaneOutsideNormal() != null)
				{
					Vector3 otherDiredtion = Vector3.Lerp(housePalnes[0].GetPlaneOutsideNormal().Value, housePalnes[1].GetPlaneOutsideNormal().Value, 0.5f);
					housePlaneDirections.Add(otherDiredtion);

				}
			}
		}

		return housePlaneDirections;
	}
}

/// <summary>
/// Equality with tolerance for directions: two vectors are equal when they are less than 0.05
/// apart.
/// </summary>
public class Vector3Compare : IEqualityComparer<Vector3>
{
    public bool Equals(Vector3 x, Vector3 y)
    {
        return Vector3.Distance(x,y)<0.05f;
     
    }

    public int GetHashCode(Vector3 obj)
    {

        // Every vector gets the same hash, so Distinct compares each pair through Equals. A hash
        // built from the coordinates would separate vectors that differ slightly but are still
        // within the tolerance.
        return 0;
    }
}
