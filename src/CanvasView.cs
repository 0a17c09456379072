/*
 * Sets up the drawing surface: an invisible, scaled plane that catches raycasts on the canvas
 * layer, a root for line objects, a red marker and a cyan reference line for tips, and the red
 * grid line. The partial files share the tip and grid objects created in Awake, so ShowTip,
 * HideTip and UpdateGrid need Awake to have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;
using FairyGUI;
using Assets.Scripts.App.Core;

public partial class CanvasView : BaseView, System.IDisposable
{
    private GameObject _canvas;
    private GameObject _lineRoot;

    // 提示参考线
    private GameObject _tipPoint;
    private VectorLine _tipLine;

    protected override GComponent GetUIInstance()
    {
        return null;
    }

    protected override void Awake()
    {
        base.Awake();
        _canvas = GameObject.CreatePrimitive(PrimitiveType.Plane);
        _canvas.transform.localScale = Vector3.one * 5f;
        _canvas.transform.parent = transform;
        _canvas.layer = AppConstant.Layer.Canvas;
        // Only the renderer is turned off, so the plane's collider stays active. Rays on the
        // canvas layer can still hit a 50 by 50 unit surface, which is a 10 unit plane scaled by
        // 5.
        _canvas.GetComponent<MeshRenderer>().enabled = false;
        _canvas.name = "碰撞层";

        _lineRoot = new GameObject("_lineRoot");
        _lineRoot.transform.parent = transform;

        _tipPoint = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
        _tipPoint.transform.localScale = Vector3.one * 0.1f;
        _tipPoint.transform.parent = transform;
        _tipPoint.GetComponent<MeshRenderer>().material.color = Color.red;
        _tipLine = new VectorLine("参考线", new List<Vector3>(), 1f)
        {
            color = Color.cyan,
            layer = AppConstant.Layer.Vectrosity,
        };
        _tipLine.rectTransform.parent = transform;

        _grid = new VectorLine("参考网格", new List<Vector3>(), 1f)
        {
            color = Color.red,
            layer = AppConstant.Layer.Vectrosity,
        };
        _grid.rectTransform.position -= Vector3.up;
        _grid.rectTransform.parent = transform;

        // The tip starts hidden until the first call to ShowTip.
        HideTip();
    }

    public void ShowCustomTip(Vector3 tipPoint, bool showPoint,List<Vector3> customPoints)
    {
        _tipPoint.SetActive(showPoint);
        _tipLine.active =  true;
        _tipPoint.transform.position = tipPoint + Vector3.up;
        // With null points the marker still moves, but the line keeps whatever points it held
        // before.
        if (customPoints == null)
        {
            return;
        }
        _tipLine.points3.Clear();
        customPoints.ForEach(point=>{
            _tipLine.points3.Add(point);
        });       
        _tipLine.Draw3DAuto();
        _tipLine.rectTransform.parent = transform;
    }

    protected override void Start()
    {
        base.Start();
    }

    public void Dispose()
    {
        Destroy(gameObject);
    }
}
