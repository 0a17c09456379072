/*
 * Lets a scene object be highlighted and dragged. A left mouse press that hits this object starts
 * a timer; once it is held past LongTime, the object and all its descendants turn green and draw
 * above others. A release before that raises OnPostionRefresh, and every release turns them red
 * again. Separately, drag gestures arrive through OnDrag. While dragging, the object moves on a
 * plane facing RaycastCamera, and OnPostionChanged reports id and the new position after each
 * update.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Assets.Scripts.Comm;

/// <summary>
/// 方向数据类
/// </summary>
public class PolygonData : MonoBehaviour
{
    // 事件
    public event Action<int, Vector3> OnPostionChanged;
    /// <summary>
    /// Raised on release only when the press on this object ended before the long-press threshold.
    /// </summary>
    public event Action OnPostionRefresh;

    /// <summary>
    /// Arrow地图上的相机
    /// </summary>
    public Camera RaycastCamera;

    /// <summary>
    /// 方向索引
    /// </summary>
    public int id = -1;

    /// <summary>
    /// 拖拽对象的重心是否以拖拽点为中心
    /// </summary>
    bool DragFromObjectCenter = false;

    /// <summary>
    /// 拖拽状态
    /// </summary>
    bool dragging;
    /// <summary>
    /// Set only inside this class, by drag start, drag end and OnDisable.
    /// </summary>
    public bool Dragging
    {
        get { return dragging; }
        private set
        {
            if (dragging != value)
            {
                dragging = value;
            }
        }
    }

    /// <summary>
    /// the finger currently associated with the dragging gesture
    /// </summary>
    FingerGestures.Finger draggingFinger;
    /// <summary>
    /// Grows every frame. It is reset to 0 by a press on this object and when the long press fires.
    /// </summary>
    float countTime = 0;
    /// <summary>
    /// True from a press on this object until LongTime passes or the button is released.
    /// </summary>
    bool longTouch = false;
    float LongTime = 0.6f;

    /// <summary>
    /// 开始
    /// </summary>
    void Start()
    {
        // Falls back to the main camera when none is assigned; this camera is used for drag
        // projection.
        if (!RaycastCamera)
        {
            RaycastCamera = Camera.main;
        }
    }

    void Update()
    {
        countTime += Time.deltaTime;
        // Fires once per press, because clearing longTouch stops repeated highlighting and also
        // suppresses OnPostionRefresh at release. For example, with 0.25 s frames after the press,
        // countTime reaches 0.75 > 0.6 on the third frame.
        if (longTouch && countTime > LongTime)
        {
            longTouch = false;
            countTime = 0;
            SetGameObject(this.gameObject);
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Presses over UI are ignored, so the timer doesn't start.
            if (VirtualSunHouseHelper.IsOnUGUI())
            {
                return;
            }
            // Picks with Camera.main. Only a hit on this exact object arms the long press; a hit
            // on a child collider returns here.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.gameObject != this.gameObject)
                {
                    return;
                }
                GameObject go = hit.transform.gameObject;
                countTime = 0;
                longTouch = true;
            }
        }
        // Any left release, even one that began elsewhere, resets this object and its children to
        // red with sorting order 1.
        if (Input.GetMouseButtonUp(0))
        {
            if (longTouch)
            {
                if (OnPostionRefresh != null)
                {
                    OnPostionRefresh();
                }
            }
            longTouch = false;
            ResetGameObject(this.gameObject);

        }
    }

    /// <summary>
    /// 通过相机将屏幕点转换为世界坐标系，参考x,y方向坐标
    /// </summary>
    /// <param name="refPos"></param>
    /// <param name="screenPos"></param>
    /// <param name="worldPos"></param>
    /// <returns></returns>
    public bool ProjectScreenPointOnDragPlane(Vector3 refPos, Vector2 screenPos, out Vector3 worldPos)
    {
        // Defaults to refPos, so callers get a defined value when the ray misses.
        worldPos = refPos;

        Transform camTransform = RaycastCamera.transform;
        // The plane passes through refPos and faces the camera, so the drag stays at the object's
        // depth and parallel to the view.
        Plane dragPlane = new Plane(-camTransform.forward, refPos);
        Ray ray = RaycastCamera.ScreenPointToRay(screenPos);
        float dist = 0;
        // Fails when the ray is parallel to the plane or points away from it.
        if (!dragPlane.Raycast(ray, out dist))
        {
            return false;
        }

        // 把设置的位置传出去
        worldPos = ray.GetPoint(dist);

        return true;
    }

    /// <summary>
    /// 拖拽时
    /// </summary>
    /// <param name="gesture">Gesture.</param>
    void HandleDrag(DragGesture gesture)
    {
        if (!enabled)
            return;

        // 开始还是结束，启动变量
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            Dragging = true;
            // Locks the drag to its starting finger; updates from other fingers are ignored.
            draggingFinger = gesture.Fingers[0];
        }
        else if (this.Dragging)
        {
            if (gesture.Fingers[0] != draggingFinger)
                return;

            // 拖拽中
            if (gesture.Phase == ContinuousGesturePhase.Updated)
            {
                Transform cacheTransform = this.transform;
                Vector3 worldTranslation = Vector3.zero;

                // When true, the object's position jumps to the finger's projection. When false,
                // the object moves by the delta between the previous and current projections,
                // which keeps the grab offset.
                if (DragFromObjectCenter)
                {
                    Vector3 touchWorldPos;
                    if (ProjectScreenPointOnDragPlane(cacheTransform.position, draggingFinger.Position, out touchWorldPos))
                    {
                        worldTranslation = touchWorldPos - cacheTransform.position;
                    }
                }
                else
                {
                    Vector3 prevPos;
                    Vector3 curPos;
                    if (ProjectScreenPointOnDragPlane(cacheTransform.position, draggingFinger.PreviousPosition, out prevPos)
                            && ProjectScreenPointOnDragPlane(cacheTransform.position, draggingFinger.Position, out curPos))
                    {
                        // For example, projections at (1,0,0) and then (1.5,0.2,0) move the object
                        // by (0.5,0.2,0).
                        worldTranslation = curPos - prevPos;
                    }
                }

                // 设置更新
                cacheTransform.position += worldTranslation;
                // Reported after every update, including zero moves when a projection failed.
                if (OnPostionChanged != null)
                {
                    OnPostionChanged(id, cacheTransform.position);
                }
            }
            else
                Dragging = false;
        }

    }

    /// <summary>
    /// 外部拖拽事件
    /// </summary>
    /// <param name="gesture"></param>
    void OnDrag(DragGesture gesture)
    {
        // Entry point for drag gestures; all the handling lives in HandleDrag.
        HandleDrag(gesture);
    }

    /// <summary>
    /// 当隐藏时候
    /// </summary>
    void OnDisable()
    {
        // Clears the drag state, so a re-enabled object doesn't resume an old drag.
        if (Dragging)
            Dragging = false;
    }

    /// <summary>
    /// Recursively sets this object and each descendant that has a MeshRenderer to red with sorting
    /// order 1. Reading .material gives each renderer its own material instance in Unity.
    /// </summary>
    void ResetGameObject(GameObject parentGameObject)
    {
        var mr = parentGameObject.GetComponent<MeshRenderer>();
        if (mr != null)
        {
            //改变材质
            var m = mr.material;
            if (m != null)
            {
                m.SetColor("_Color", Color.red);
            }
            mr.sortingOrder = 1;
        }

        foreach (Transform cGameObject in parentGameObject.transform)
        {
            ResetGameObject(cGameObject.gameObject);
        }
    }

    /// <summary>
    /// The highlight counterpart: green with sorting order 10, which draws above the order of 1
    /// used by the reset.
    /// </summary>
    void SetGameObject(GameObject parentGameObject)
    {
        var mr = parentGameObject.GetComponent<MeshRenderer>();
        if (mr != null)
        {
            //改变材质
            var m = mr.material;
            if (m != null)
            {
                m.SetColor("_Color", Color.green);
            }
            mr.sortingOrder = 10;
        }

        foreach (Transform cGameObject in parentGameObject.transform)
        {
            SetGameObject(cGameObject.gameObject);
        }
    }
}
