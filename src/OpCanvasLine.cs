/*
 * Selects a canvas line on a left click, where a click is a press and a release less than 10
 * pixels apart. Update starts a CheckClick coroutine on each press; the coroutine waits for the
 * release, measures how far the mouse moved and calls OnClick. OnClick raycasts the canvas layer,
 * marks the hit line selected and dispatches select events. Disabling the component dispatches
 * unselect-all.
 */
using System.Collections;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Scene;
using SunHouse.Bean;
using UnityEngine;
using SunHouse.Event;

public class OpCanvasLine : MonoBehaviour
{
    // Use this for initialization
    public OpCanvasLine()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            StartCoroutine(CheckClick(Input.mousePosition));
        }
    }

    private void OnDisable()
    {
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
    }

    private IEnumerator CheckClick(Vector3 last)
    {
        // Polls once per frame until the left button is released; each press runs its own
        // coroutine.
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

    private void OnClick()
    {
        // A touch over the UI blocks the click unless the touched object is named "title".
        if (FairyGUI.Stage.isTouchOnUI)
        {
            string id = FairyGUI.GRoot.inst.touchTarget.name;
            if (!id.Equals("title"))
            {
                return;
            }
        }


        //射线检测
        Ray ray = DesignScene.instance.CanvasCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        var layer = 1 << AppConstant.Layer.Canvas;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer))
        {
            var point = new Vector3(hit.point.x, 0, hit.point.z);
            var selectLine = SunHouseBean.Cur().CanvasBean.HitLine(point);
            if (selectLine != null)
            {
                selectLine.Select = true;
                App.Dispatch(new CanvasLineEvent(CanvasLineEvent.Type.Select, selectLine));
                App.Dispatch(new SunHouse.Event.SelectEvent(SunHouse.Event.SelectEvent.Type.SelectLine, selectLine));
            }
        }
    }
}
