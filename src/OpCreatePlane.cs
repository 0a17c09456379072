/*
 * Builds a plane from vertices the user clicks in turn, closing the outline by clicking the first
 * vertex again once three or more are chosen. Each click is tested with a coroutine like the other
 * tools and raycast against all colliders to find a vertex view. On closing, CreatePlane turns
 * consecutive vertices into members, reusing existing ones, and adds the plane when the shape
 * passes a geometry check.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using System.Collections;
using System.Collections.Generic;
using SunHouse.Event;
using SunHouse.View;
using UndoMethods;
using UnityEngine;

public class OpCreatePlane : MonoBehaviour
{
    /// <summary>
    /// Ordered outline; after closing, the first vertex also appears as the last entry until the
    /// list is cleared.
    /// </summary>
    private List<SunHouseVertexView> _selectVertexs = new List<SunHouseVertexView>();
    public OpCreatePlane()
    {
    }

    private void OnEnable()
    {
        // Cleared here so each activation starts a new outline, and vertex views are made visible
        // for picking.
        _selectVertexs.Clear();
        App.Dispatch(new VertexVisibleEvent(VertexVisibleEvent.Type.VertexVisible, true));
    }

    private void OnDisable()
    {
        // Only deselects the views; the list itself is emptied on the next enable.
        _selectVertexs.ForEach((view) => { view.Select(false); });
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            StartCoroutine(CheckClick(Input.mousePosition));
        }
    }

    private IEnumerator CheckClick(Vector3 last)
    {
        while (!Input.GetMouseButtonUp(0))
        {
            yield return null;
        }

        var distance = Vector3.Distance(Input.mousePosition, last);
        if (distance < 10)
        {
            OnClick();
        }
    }

    private void OnClick()
    {
        if (FairyGUI.Stage.isTouchOnUI)
        {
            return;
        }
        //射线检测
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            var go = hit.collider.gameObject;
            SunHouseVertexView view = go.GetComponentInParent<SunHouseVertexView>();
            if (view != null)
            {
                view.Select(true);
                
                //已经选择了点，选择新点
                if (_selectVertexs.Contains(view))
                {
                    //选择了首尾点
                    if (_selectVertexs[0].Equals(view) && _selectVertexs.Count >= 3)
                    {
                        _selectVertexs.Add(view);
                        CreatePlane();
                        _selectVertexs.ForEach((v) => { v.Select(false); });
                        _selectVertexs.Clear();
                    }
                    // Returns before the highlight loop, so a repeated non-closing click changes
                    // nothing but the Select(true) call above.
                    return;
                }
                _selectVertexs.Add(view);
            }
        }

        // The first vertex gets a distinct material to show where to close, the others the normal
        // selection; this also runs when the ray hit nothing.
        for (int i = 0; i < _selectVertexs.Count; i++)
        {
            if (i == 0)
            {
                _selectVertexs[i].SetMaterial("Material/MoveAxis");
            }
            else
            {
                _selectVertexs[i].Select(true);
            }
        }
    }

    private void CreatePlane()
    {
        var sunHousePlaneBean = new SunHousePlaneBean();
        // Consecutive pairs become members, so A, B, C, A gives AB, BC and CA.
        for (int i = 0; i < _selectVertexs.Count - 1; i++)
        {
            var start = _selectVertexs[i];
            var end = _selectVertexs[i + 1];
            var liang = SunHouseBean.Cur()
                .FindLiangByStartEnd(start.SunHouseVertexBean.Point, end.SunHouseVertexBean.Point);
            // A member already in the model between the same two points is reused; otherwise a new
            // one is made.
            if (liang == null)
            {
                liang = new SunHouseLiangBean()
                {
                    Start = start.SunHouseVertexBean,
                    End = end.SunHouseVertexBean
                };
            }

            sunHousePlaneBean.SunHouseLiangBeans.Add(liang);
        }

        if (sunHousePlaneBean.IsCoplanar())
        {
            using (new UndoTransaction("创建平面"))
            {
                sunHousePlaneBean.SunHouseLiangBeans.ForEach((liang) => { SunHouseBean.Cur().AddLiang(liang); });
                SunHouseBean.Cur().AddPlane(sunHousePlaneBean);
            }
        }

        // This check is separate from the coplanar one, and each check that passes runs its own
        // undo transaction.
        if (sunHousePlaneBean.IsHuPlane())
        {
            using (new UndoTransaction("创建平面"))
            {
                sunHousePlaneBean.SunHouseLiangBeans.ForEach((liang) => { SunHouseBean.Cur().AddLiang(liang); });
                SunHouseBean.Cur().AddPlane(sunHousePlaneBean);
            }
        }
    }
}
