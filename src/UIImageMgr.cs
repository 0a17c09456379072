/*
 * Lets the user drag this UI element within the canvas and switch it between full-screen size and
 * a smaller size by double-clicking. Pointer down records the gap between the element and the
 * pointer in canvas space. Drag keeps that gap, and release clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UIImageMgr : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler, IEndDragHandler , IPointerClickHandler
{
    Vector2 firstTouch = Vector3.zero;
    Vector2 secondTouch = Vector3.zero;
    private float lastDistance = 0;
    private float twoTouchDistance = 0;

    Vector2 offset;

    public RectTransform image;
    private bool isTwoTouch;
    public RectTransform canvas;

    /// <summary> 图片 </summary>
    RectTransform imgRect;
    Vector3 imgReduceScale = new Vector3(0.8f, 0.8f, 1);
    Vector3 imgNormalScale = new Vector3(1, 1, 1);

    public int type;
    void Start()
    {
        imgRect = GetComponent<RectTransform>();
        // Start applies the windowed size, since fullScreen begins false.
        UpdateSize();
    }
    /// <summary> 按下 </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 parentPos = eventData.position;
        Vector2 localPos;
        bool isRect = RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas, parentPos, eventData.enterEventCamera, out localPos);
        if (isRect)//将当前点击的点存下来，拖拽的时候使用。
        {
            // Example: an anchoredPosition of (100, 50) pressed at local (120, 70) gives an offset
            // of (-20, -20). Dragging to (200, 90) then places the element at (180, 70).
            offset = imgRect.anchoredPosition - localPos;
        }
    }
    /// <summary> 拖拽 </summary>
    public void OnDrag(PointerEventData eventData)
    {
        Vector2 parentPos = eventData.position;
        Vector2 localPos;
        bool isRect = RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas, parentPos, eventData.enterEventCamera, out localPos);
        if (isRect)//设置布局
        {
            imgRect.anchoredPosition = offset + localPos;
        }
    }
    /// <summary> 抬起 </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        offset = Vector2.zero;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        offset = Vector2.zero;
    }

    bool fullScreen = false;
    private float t1;
    private float t2;
    /// <summary>
    /// 双击
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        t2 = Time.realtimeSinceStartup;
        // Two clicks count as a double click when they are under 0.2 seconds apart. t1 is updated
        // on every click, so three quick clicks toggle twice.
        if (t2 - t1 < 0.2f)
        {
            fullScreen = !fullScreen;
            UpdateSize();
        }
        else
        {

        }

        t1 = t2;
    }
    //下面是对画布布局进行调整的脚本
    private void UpdateSize()
    {
        if (fullScreen)
        {
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
        }
        else
        {
            // The windowed size leaves a 400 by 300 pixel margin; for example, a 1920x1080 screen
            // gives 1520x780.
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(UnityEngine.Screen.width-400, UnityEngine.Screen.height-300);
        }
    }
}
