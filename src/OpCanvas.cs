/*
 * Mouse tool for drawing a chain of lines on the canvas. A short click casts a ray from the canvas
 * camera against the Canvas layer only, flattens the hit onto y = 0 and turns it into a canvas
 * vertex via GetVertexInTouch. The first click stores that vertex as LastVertex and dispatches a
 * grid update. Each later click adds a line from LastVertex to the new vertex and makes it the new
 * LastVertex. Disabling the tool clears LastVertex, so the next session starts a fresh chain, and
 * hides the tip.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Scene;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using UnityEngine;

public class OpCanvas : MonoBehaviour
{
    public OpCanvas()
    {
    }

    void Awake()
    {
    }

    void Start()
    {
    }

    void OnDisable()
    {
        if (SunHouseBean.Cur() != null)
        {
            SunHouseBean.Cur().CanvasBean.LastVertex = null;
        }

        //关闭 canvas 提示成功
        App.Dispatch(new CanvasEvent(CanvasEvent.Type.ShowTip, Vector3.zero, false));
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            StartCoroutine(CheckClick(Input.mousePosition));
        }
    }

    IEnumerator CheckClick(Vector3 last)
    {
        while (!Input.GetMouseButtonUp(0))
        {
            yield return null;
        }

        float distance = Vector3.Distance(Input.mousePosition, last);
        if (distance < 10)
        {
            OnClick();
        }
    }

    void OnClick()
    {
        if (Stage.isTouchOnUI)
        {
            return;
        }
        
        Ray ray = DesignScene.instance.CanvasCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit rch;
        // Bit mask with only the Canvas layer set, so other scene objects cannot block the ray.
        int mask = 1 << AppConstant.Layer.Canvas;
        if (Physics.Raycast(ray, out rch, Mathf.Infinity, mask))
        {
            CanvasBean bean = SunHouseBean.Cur().CanvasBean;
            // The hit height is dropped so every canvas vertex lies on y = 0.
            Vector3 point = new Vector3(rch.point.x, 0, rch.point.z);
            CanvasVertexBean vertex = bean.GetVertexInTouch(point);
            if (bean.LastVertex == null)
            {
                bean.LastVertex = vertex;
                //先把最后一个点添加到集合中  绘制网格
                List<Vector3> points = SunHouseBean.Cur().CanvasBean.GetVector3s();
                // The new vertex is appended to the list returned by GetVector3s before the grid
                // update is sent.
                points.Add(vertex.Point);
                App.Dispatch(new CanvasEvent(CanvasEvent.Type.UpdateGrid, points));
            }
            else
            {
                CanvasLineBean line = new CanvasLineBean()
                {
                    Start = bean.LastVertex,
                    End = vertex
                };
                // LastVertex moves forward before the line is added, so the next click continues
                // from this vertex.
                bean.LastVertex = vertex;
                bean.AddLine(line);
            }

            //显示提示
            App.Dispatch(new CanvasEvent(CanvasEvent.Type.ShowTip, vertex.Point, true));
        }
    }
}
