/*
 * Places a text dimension in two clicks. The first click picks a vertex, edge or plane and
 * remembers an anchor point on it. The second click turns the mouse position into a text position
 * near that anchor, and the text dimension is added to the current house. isFindPos records which
 * click comes next.
 */
using Assets.Scripts.App.Core;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

public class OpTextDimension : MonoBehaviour
{
    /// <summary>
    /// The anchor is the vertex point, the midpoint of an edge, or the plane's center point.
    /// </summary>
    private Vector3 curObjPos;
    private SunHouseBaseBean curObj;
    private BaseView curObjView;
    private Vector3 curTextPos;


    /// <summary>
    /// False means the next click picks an object, and true means the next click places the text.
    /// </summary>
    private bool isFindPos;

    private void OnEnable()
    {
        App.Dispatch(new VertexVisibleEvent(VertexVisibleEvent.Type.VertexVisible, true));
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && !Stage.isTouchOnUI)
        {
            if (isFindPos)
                FindPosition();
            else
                FindObject();
        }
    }

    private void FindObject()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000))
        {
            if (hit.collider.GetComponentInParent<SunHouseVertexView>() != null)
            {
                //物体为顶点
                var view = hit.collider.GetComponentInParent<SunHouseVertexView>();
                var vertex = view.SunHouseVertexBean;
                App.Dispatch(new VertexEvent(VertexEvent.Type.Hightlight4TextDimension, vertex));
                curObjPos = vertex.Point;
                curObj = vertex;
                curObjView = view;
                isFindPos = true;
                //不加这行会被ForenceHightlight方法取消高亮
                hit.collider.GetComponentInParent<SunHouseVertexView>().Select(true);
                view.Select(true);
            }
            else if (hit.collider.GetComponentInParent<SunHouseLiangView>() != null)
            {
                //物体为棱
                var view = hit.collider.GetComponentInParent<SunHouseLiangView>();
                var liang = view.SunHouseLiangBean;
                // The anchor is the edge midpoint. For example, Start (0,0,0) and End (4,0,2) give
                // (2,0,1).
                curObjPos = (liang.Start.Point + liang.End.Point) / 2;
                curObjView = view;
                curObj = liang;
                isFindPos = true;
                view.Select(true);
            }
            else if (hit.collider.GetComponentInParent<SunHousePlaneView>() != null)
            {
                //物体为面
                var view = hit.collider.GetComponentInParent<SunHousePlaneView>();
                var plane = view.SunHousePlaneBean;
                curObjPos = plane.GetCenterPoint();
                curObj = plane;
                curObjView = view;
                isFindPos = true;
                //不加这行会被ForenceHightlight方法取消高亮
                hit.collider.GetComponentInParent<SunHousePlaneView>().Select(true);
                view.Select(true);
            }
            else
            {
                // A hit on any other object, or a miss, clears the selection and leaves isFindPos
                // false, so the next click picks an object again.
                if (!Stage.isTouchOnUI) App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
            }
        }
        else
        {
            if (!Stage.isTouchOnUI) App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        }
    }

    private void FindPosition()
    {
        TextDimensionBean tdb;
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        //简单计算

        var normal = (Camera.main.transform.position - curObjPos).normalized;
        // The plane passes through the anchor and faces the camera, so the mouse ray meets it at a
        // point level with the anchor in depth.
        var plane = new Dest.Math.Plane3(normal, curObjPos);
        var rayForPlane = new Dest.Math.Ray3(ray.origin, ray.direction);
        Dest.Math.Ray3Plane3Intr rayPlaneHit;
        Dest.Math.Intersection.FindRay3Plane3(ref rayForPlane, ref plane, out rayPlaneHit);

        // The segment runs from that point back to the anchor. It is tested against the ground to
        // see whether the two lie on opposite sides of it.
        var raySegment = new Dest.Math.Segment3(rayPlaneHit.Point, curObjPos);

        // All three points have y = 0, so this plane is the ground at height zero.
        var planeBIM =
            new Dest.Math.Plane3(Vector3.right, Vector3.forward, Vector3
                .left); //地面

        Dest.Math.Segment3Plane3Intr segmentPlaneHit;
        // If the segment crosses the ground, the text is moved to where the mouse ray meets the
        // ground. Otherwise it stays on the camera-facing plane.
        if (Dest.Math.Intersection.FindSegment3Plane3(ref raySegment, ref planeBIM, out segmentPlaneHit))
        {
            Dest.Math.Ray3Plane3Intr rayPlaneHit2;
            Dest.Math.Intersection.FindRay3Plane3(ref rayForPlane, ref planeBIM, out rayPlaneHit2);
            curTextPos = rayPlaneHit2.Point;
        }
        else
        {
            curTextPos = rayPlaneHit.Point;
        }

        // The state resets before the bean is built, so the next click starts a new pick.
        isFindPos = false;
        if (curObj is SunHouseVertexBean)
        {
            // The constructor matches the picked object's type, and the same object's view is
            // unhighlighted. "0" is passed as the text.
            tdb = new TextDimensionBean((SunHouseVertexBean) curObj, curTextPos, "0");
            var view = (SunHouseVertexView) curObjView;
            view.Select(false);
        }
        else if (curObj is SunHouseLiangBean)
        {
            tdb = new TextDimensionBean((SunHouseLiangBean) curObj, curTextPos, "0");
            var view = (SunHouseLiangView) curObjView;
            view.Select(false);
        }
        else if (curObj is SunHousePlaneBean)
        {
            tdb = new TextDimensionBean((SunHousePlaneBean) curObj, curTextPos, "0");
            var view = (SunHousePlaneView) curObjView;
            view.Select(false);
        }
        else
        {
            tdb = null;
        }

        SunHouseBean.Cur().AddTextDimension(tdb);
        App.Schedule.ScheduleByFrameOnce(2, () =>
        {
            //延后执行防止鼠标上方被子物体设置下表为0导致错误选中
            App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
            App.Dispatch(new SelectEvent(SelectEvent.Type.SelectTextDimension, tdb));
        });
    }
}
