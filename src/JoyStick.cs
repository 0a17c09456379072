/*
 * Virtual joystick: OnDrag places the handle at the pointer offset, clamped to Radius, and sets a
 * dragging flag; Update passes the handle to JoystickMoveHandle each frame while that flag holds;
 * OnPointerUp clears the flag and recenters the handle.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 陀螺仪界面上的虚拟摇杆：拖动手柄（不超出 Radius），拖动期间每帧把手柄交给 JoystickMoveHandle，
/// 由它按手柄偏移 anchoredPosition 移动相机；松开后手柄回中、停止回调。
/// </summary>
public class JoyStick : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    /// <summary>
    /// 可拖动的手柄
    /// </summary>
    public RectTransform Handle;

    /// <summary>
    /// 手柄离中心的最大距离（像素）
    /// </summary>
    public float Radius = 100f;

    /// <summary>
    /// 拖动期间每帧调用，参数为手柄
    /// </summary>
    public Action<RectTransform> JoystickMoveHandle;

    /// <summary>
    /// Set by OnDrag and cleared only by OnPointerUp, so holding the pointer still keeps the
    /// callback running every frame.
    /// </summary>
    private bool dragging;

    void Update()
    {
        if (dragging && Handle != null && JoystickMoveHandle != null)
        {
            JoystickMoveHandle(Handle);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = eventData.position - (Vector2)transform.position;
        if (offset.magnitude > Radius)
        {
            // For example, an offset of (300, 400) has length 500, which Radius 100 scales down to
            // (60, 80).
            offset = offset.normalized * Radius;
        }
        dragging = true;
        if (Handle != null)
        {
            Handle.anchoredPosition = offset;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        dragging = false;
        if (Handle != null)
        {
            Handle.anchoredPosition = Vector2.zero;
        }
    }
}
