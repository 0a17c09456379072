/*
 * Lets the user click a reference vertex and then a second vertex. After the second click it draws
 * six marks, each three units long, from the reference vertex along every axis direction. Each
 * enable shows a prompt, clears the reference vertex and makes vertices visible. Every press
 * starts a coroutine that waits for the release and counts it as a click only if the pointer moved
 * less than 10 pixels.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;
using SunHouse.Event;
using SunHouse.View;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpEditPosition : MonoBehaviour {
    SunHouseVertexView _startVertexView;
    private void OnEnable()
    {
        App.ShowMsg("请选择参考点");
        _startVertexView = null;
        App.Dispatch(new VertexVisibleEvent(VertexVisibleEvent.Type.VertexVisible, true));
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
        // Example: press at (100,100) and release at (106,108) gives a distance of exactly 10,
        // which is not less than 10, so it is treated as a drag and ignored.
        if (distance < 10)
        {
            OnClick();
        }
    }

    private void OnClick()
    {
        // Clicks over FairyGUI UI are ignored.
        if (FairyGUI.Stage.isTouchOnUI) return;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            GameObject obj = hit.collider.gameObject;
            Debug.Log("点中物体名称" + obj.name);
            SunHouseVertexView vertext = obj.GetComponentInParent<SunHouseVertexView>();
            if (vertext != null)
            {
                // The first vertex hit becomes the reference, and the prompt asks for the vertex
                // to change.
                if (_startVertexView == null)
                {
                    _startVertexView = vertext;
                    App.ShowMsg("请选择修改点");
                }
                else
                {
                    // The marks start from the reference vertex's point. The second vertex only
                    // has to be a vertex, and its point is not used.
                    var point = _startVertexView.SunHouseVertexBean.Point;
                    CreateBiaozhu(point, Vector3.up*3);
                    CreateBiaozhu(point, Vector3.down * 3);
                    CreateBiaozhu(point, Vector3.left * 3);
                    CreateBiaozhu(point, Vector3.right * 3);
                    CreateBiaozhu(point, Vector3.forward * 3);
                    CreateBiaozhu(point, Vector3.back * 3);
                    // Clearing the reference means the next click starts a new pair.
                    _startVertexView = null;
                }

            }
        }


    }

    Biaozhu CreateBiaozhu(Vector3 origin, Vector3 dir)
    {

        Biaozhu biaozhu = new CCBiaozhu("biaozhu");
        // The mark runs from origin to origin + dir.
        biaozhu.SetPoint(origin, origin + dir);
        biaozhu.Draw(0f, null);
        return biaozhu;
    }



}
