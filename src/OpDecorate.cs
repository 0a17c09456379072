/*
 * Handles placing, selecting and dragging decorations with the left mouse button, using boolean
 * flags as a per-frame state machine. Update checks the flags in a fixed priority: first a pending
 * create request from the decoration list view, then a click that picks a decoration, then a
 * started selection, then a started drag. Selections and drags run as coroutines that keep going
 * until the button is released. The flags are shared by Update, both coroutines and a callback
 * scheduled one frame later, and the end of every coroutine sets isGettingTargetForSelect back to
 * true so the next click is handled again. Position changes go through MoveDecoration and
 * UnMoveDecoration, which push each other onto the undo stack.
 */
using Assets.Scripts.App.Core;
using DG.Tweening;
using Dest.Math;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpDecorate : MonoBehaviour
{
    /// <summary>
    /// Decoration that the select and drag coroutines work on; set by a click hit or when a new
    /// decoration is created.
    /// </summary>
    private DecorationBean curDecoration;
    private bool isDraging = false;
    /// <summary>
    /// Set while the Draging coroutine runs, so Update doesn't start a second copy on every frame
    /// of the drag.
    /// </summary>
    private bool isDragCoroutine = false;
    private bool isSelectCoroutine = false;
    /// <summary>
    /// Idle state: waiting for a click that picks a decoration. Each finished select or drag
    /// returns to it.
    /// </summary>
    private bool isGettingTargetForSelect = false;
    private bool isSelecting = false;
    /// <summary>
    /// Set true when a press ends without the pointer moving, which is a plain click, and false
    /// when the press turns into a drag.
    /// </summary>
    private bool isSelect = false;
    /// <summary>
    /// 设计装饰品清单
    /// </summary>
    DecorationListView decorationListView;
    void Start()
    {
        // OnEnable also fills this field when it is null, because Unity calls OnEnable before
        // Start when the object is first activated.
        decorationListView = Assets.Scripts.App.Core.UIManager<Assets.Scripts.App.Module.Design.ToolView>.GetView().Tool3dView._decorationListView;

    }
    /// <summary>
    /// Every enable resets to idle picking and clears any create request left on the list view.
    /// </summary>
    private void OnEnable()
    {
        isSelecting = false;
        isDraging = false;
        isSelectCoroutine = false;
        isDragCoroutine = false;
        isGettingTargetForSelect = true;
        if (decorationListView == null)
        {
            decorationListView = Assets.Scripts.App.Core.UIManager<Assets.Scripts.App.Module.Design.ToolView>.GetView().Tool3dView._decorationListView;
        }
        decorationListView.IsPreparedForCreate = false;
        decorationListView.DecorationName = null;
    }
    void Update()
    {
        // Creation comes first: while the list view has a pending request, a click places a new
        // decoration instead of picking one.
        if (decorationListView.IsPreparedForCreate)
        {
            CreateDecoration();
        }
        else if (isGettingTargetForSelect)
        {
            GetTargetForSelect();

        }
        else if (isSelecting && !isSelectCoroutine)
        {
            StartCoroutine(Selecting());
        }
        else if (isDraging && !isDragCoroutine)
        {
            StartCoroutine(Draging());
        }
        if (!isDraging)
        {
            StopCoroutine(Draging());
        }
        if (!isSelecting)
        {
            StopCoroutine(Selecting());
        }
    }

    /// <summary>
    /// 创建装饰品
    /// </summary>
    private void CreateDecoration()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Ray3 ray3 = new Ray3(ray.origin, ray.direction);
            // The click ray is cast onto the ground plane y = 0. If the ray doesn't meet that
            // plane, nothing is created.
            Plane3 plane3 = new Plane3(Vector3.up, Vector3.zero);
            Ray3Plane3Intr info;
            if (Intersection.FindRay3Plane3(ref ray3, ref plane3, out info))
            {
                // The new decoration is placed at the hit point with no rotation.
                DecorationBean decorationBean = new DecorationBean(decorationListView.DecorationName, info.Point, Quaternion.identity, 1);
                App.Data.SunHouseData.CurSunHouse.AddDecoration(decorationBean);



                //选中当前创建的装饰品
                App.Schedule.ScheduleByFrameOnce(1, () =>
                {
                    App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
                    App.Dispatch(new SelectEvent(SelectEvent.Type.SelectDecoration, decorationBean));
                    curDecoration = decorationBean;
                    // Both of the next flags are cleared, so on the next Update the drag branch is
                    // the first one that matches and starts Draging.
                    isDraging = true;
                    decorationListView.IsPreparedForCreate = false;
                    isGettingTargetForSelect = false;
                });


            }
        }
    }
    void GetTargetForSelect()
    {
        // The bit shift makes a mask with only the decoration layer, so the 1000-unit raycast
        // ignores every other collider.
        int layerMask = 1 << AppConstant.Layer.Decoration;
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000, layerMask))
            {
                // The collider can sit on a child object, so the view is searched for on the
                // parents too.
                if (hit.collider.GetComponentInParent<SunHouse.View.DecorationView>() != null)
                {
                    curDecoration = hit.collider.GetComponentInParent<SunHouse.View.DecorationView>().Bean;
                    App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
                    App.Dispatch(new SelectEvent(SelectEvent.Type.SelectDecoration, curDecoration));
                    // Enters selecting; Update then starts Selecting, which decides whether this
                    // press is a click or a drag.
                    isSelecting = true;
                    isSelect = false;
                    isDraging = false;
                    decorationListView.IsPreparedForCreate = false;
                    isGettingTargetForSelect = false;
                }
            }
            else
            {
                // A click on empty space clears the selection, but not when the pointer is over
                // FairyGUI UI.
                if (!Stage.isTouchOnUI)
                {
                    App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll, curDecoration));
                }
            }
        }
    }
    /// <summary>
    /// Runs every frame until the left button is released, comparing the pointer with its position
    /// at the press.
    /// </summary>
    IEnumerator Selecting()
    {
        isSelectCoroutine = true;
        Vector3 orimMousePos = Input.mousePosition;
        while (!Input.GetMouseButtonUp(0))
        {
            Vector3 curMousePos = Input.mousePosition;
            // Moving more than 0.1 pixels switches to drag mode, and Update starts Draging. This
            // loop still runs until release, so its closing block also runs on that frame.
            if (Vector3.Distance(orimMousePos, curMousePos) > 0.1f)
            {
                isSelect = false;
                isSelecting = false;
                isDraging = true;
                decorationListView.IsPreparedForCreate = false;
                isGettingTargetForSelect = false;
                isSelectCoroutine = false;
            }
            yield return null;
        }
        // On release the decoration stays selected and the state returns to idle picking.
        isSelectCoroutine = false;
        isDraging = false;
        isSelect = true;
        isSelecting = false;
        decorationListView.IsPreparedForCreate = false;
        isGettingTargetForSelect = true;
    }
    IEnumerator Draging()
    {
        isDragCoroutine = true;
        // Moving to the current position changes nothing, but it pushes the start position onto
        // the undo stack, so one undo reverts the whole drag.
        MoveDecoration(curDecoration.Position);
        Vector3 originMousePosition = curDecoration.Position;

        //锁定相机操作
        App.Dispatch(new CameraEvent(CameraEvent.Type.LockCamera, true));

        Ray oriRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        Line3 oriLine3 = new Line3(oriRay.origin, oriRay.direction.normalized);
        // The plane lies at the decoration's own height, so the drag moves it only horizontally
        // and its y never changes.
        Plane3 oriPlane3 = new Plane3(Vector3.up, Vector3.up * curDecoration.Position.y);
        Line3Plane3Intr oriInfo;
        if (Intersection.FindLine3Plane3(ref oriLine3, ref oriPlane3, out oriInfo))
        {
            originMousePosition = oriInfo.Point;

        }


        //累计偏移
        Vector3 accumulatedOffset = Vector3.zero;

        Vector3 offset = Vector3.zero;

        while (!Input.GetMouseButtonUp(0))
        {
            //转换焦点坐标系判断偏移

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Line3 line3 = new Line3(ray.origin, ray.direction.normalized);
            Plane3 plane3 = new Plane3(Vector3.up, Vector3.up * curDecoration.Position.y);
            Line3Plane3Intr info;
            if (Intersection.FindLine3Plane3(ref line3, ref plane3, out info))
            {
                // Only the change since last frame is applied, which keeps the gap between cursor
                // and decoration. Example: previous hit (2,0,3), current hit (2.5,0,3) gives
                // offset (0.5,0,0).
                offset = info.Point - originMousePosition;

                curDecoration.Position += offset;

                App.Dispatch(new DecorationEvent(DecorationEvent.Type.UpdatePos, curDecoration));

                // The current hit becomes the reference point for the next frame.
                originMousePosition = info.Point;

                // Running total of all per-frame offsets since the drag began.
                accumulatedOffset += offset;
            }
            yield return null;
        }
        // On release the state returns to idle picking and the camera lock from the start of the
        // drag is lifted.
        isDraging = false;
        isDragCoroutine = false;
        decorationListView.IsPreparedForCreate = false;
        isGettingTargetForSelect = true;

        //可操作相机
        App.Dispatch(new CameraEvent(CameraEvent.Type.LockCamera, false));
    }

    /// <summary>
    /// 移动装饰品
    /// </summary>
    public void MoveDecoration(Vector3 pos)
    {
        // The bean is captured so the undo entry always acts on this decoration, even if
        // curDecoration points to a different one later.
        DecorationBean target = curDecoration;
        // The pushed entry holds the position from before the move. Its callback selects the
        // captured bean again and calls UnMoveDecoration with the Vector3 it receives.
        UndoMethods.UndoRedoManager.Instance().Push<Vector3>(new UndoMethods.UndoRedoOperation<Vector3>(
                 (ori) =>
                 {
                     curDecoration = target;
                     UnMoveDecoration(ori);
                 }), curDecoration.Position, "撤销移动");
        curDecoration.Position = pos;

         App.Dispatch(new DecorationEvent(DecorationEvent.Type.UpdatePos, curDecoration));

    }

    /// <summary>
    /// 撤销移动
    /// </summary>
    public void UnMoveDecoration(Vector3 pos)
    {
        // Mirrors MoveDecoration: it pushes an entry that calls MoveDecoration, so each undo or
        // redo pushes the opposite operation.
        DecorationBean target = curDecoration;
        UndoMethods.UndoRedoManager.Instance().Push<Vector3>(new UndoMethods.UndoRedoOperation<Vector3>(
             (ori) =>
             {
                 curDecoration = target;
                 MoveDecoration(ori);
             }), curDecoration.Position, "撤销移动");
        curDecoration.Position = pos;
         App.Dispatch(new DecorationEvent(DecorationEvent.Type.UpdatePos, curDecoration));

    }
}
