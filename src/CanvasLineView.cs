/*
 * Shows one line record as a closed 3D outline, with a length label and two marker spheres at its
 * start and end points. Awake builds the label, the line and the spheres once. UpdateModel then
 * reads CanvasLineBean to place the label, redraw the outline and color it by the bean's Select
 * flag. CanvasLineBean must be set before UpdateModel does anything, and before Select or
 * VisibleStartEnd are called directly.
 */
using System.Collections.Generic;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;
using FairyGUI;
using UnityEngine;
using Vectrosity;

public class CanvasLineView : BaseView, System.IDisposable
{
    public Biaozhu Biaozhu;  
    public CanvasLineBean CanvasLineBean;  
    public VectorLine Line;
    private Color SelectColor = Color.red;
    private Color NormalColor = Color.black;
    public GameObject StartPoint;
    public GameObject EndPoint;

    protected override void Awake()
    {
        base.Awake();

        // 绘制标注
        Biaozhu = new Biaozhu("长度");
        Biaozhu.SetParent(transform);

        // 绘制线
        Line = new VectorLine("线", new List<Vector3>(), 2, LineType.Continuous)
        {
            color = NormalColor,
            layer = AppConstant.Layer.Vectrosity,
        };

        // 绘制起点终点 
        StartPoint = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        StartPoint.transform.localScale = Vector3.one * 0.2f;
        StartPoint.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Material/DepenPoint");
        StartPoint.transform.parent=transform;
        EndPoint = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        EndPoint.transform.localScale = Vector3.one * 0.2f;
        EndPoint.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Material/PointSelect");
        EndPoint.transform.parent=transform;
    }

    protected override GComponent GetUIInstance()
    {
        return null;
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Biaozhu.Dispose();
    }

    private void UpdateBiaozhu()
    {
        Biaozhu.SetPoint(CanvasLineBean.Start.Point,CanvasLineBean.End.Point);
        Biaozhu.Draw();
    }

    private void UpdateLine()
    {
        Line.points3.Clear();
        var list = CanvasLineBean.GetRectPoints();
        Line.points3.AddRange(list);
        // Appending the first point again closes the shape, so four corners become five points
        // with the last equal to the first. GetRectPoints must return at least one point, or
        // list[0] throws.
        Line.points3.Add(list[0]);
        Line.Draw3DAuto();
        // The line is reparented after every draw so that its transform stays under this view.
        Line.rectTransform.parent = transform;
    }

    public void Select(bool select)
    {
        if (select)
        {
            Line.color = SelectColor;
        }
        else
        {
            Line.color = NormalColor;
        }
        // A change of selection also redraws the outline, so this one call refreshes color, shape
        // and marker visibility.
        UpdateLine();
        VisibleStartEnd(select);
    }

    public void VisibleStartEnd(bool v)
    {
        StartPoint.SetActive(v);
        EndPoint.SetActive(v);
        // Positions are refreshed even when the spheres are hidden, so they are already in place
        // the next time they are shown.
        StartPoint.transform.position = CanvasLineBean.Start.Point;
        EndPoint.transform.position = CanvasLineBean.End.Point;
    }

    public void UpdateModel()
    {
        if (CanvasLineBean == null)
        {
            return;
        }
        UpdateBiaozhu();
        Select(CanvasLineBean.Select);
    }

    public void Dispose()
    {
        Destroy(gameObject);
    }
}
