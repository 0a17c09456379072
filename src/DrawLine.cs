/*
 * While enableDraw is true, a left-button press creates a child GameObject with a new LineRenderer
 * and material. Holding the button appends the mouse position, projected Distance units in front
 * of the camera, as a world-space point. Releasing the button or disabling drawing drops the
 * reference, so the next press starts a new stroke.
 */
using UnityEngine;

/// <summary>
/// 签名画板：enableDraw 打开时，按住鼠标左键拖动画一笔，每一笔是本物体下的一个带 LineRenderer 的子物体
/// （WriteGUIMgr 清空画板时删除这些子物体）。
/// </summary>
public class DrawLine : MonoBehaviour
{
    public bool enableDraw = true;

    /// <summary>
    /// 画线用的相机，为空时用主相机
    /// </summary>
    public Camera DrawCamera;

    /// <summary>
    /// 笔画离相机的距离
    /// </summary>
    public float Distance = 10f;

    public float LineWidth = 0.05f;

    public Color LineColor = Color.black;

    private LineRenderer currentLine;

    private Vector3 lastPoint;

    void Update()
    {
        if (!enableDraw)
        {
            // Clearing the stroke here means that re-enabling drawing in the middle of a drag does
            // not continue the old stroke.
            currentLine = null;
            return;
        }
        Camera cam = DrawCamera != null ? DrawCamera : Camera.main;
        if (cam == null)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            GameObject stroke = new GameObject("Stroke");
            stroke.transform.SetParent(transform);
            currentLine = stroke.AddComponent<LineRenderer>();
            currentLine.useWorldSpace = true;
            currentLine.widthMultiplier = LineWidth;
            // Each stroke gets its own material instance, so its colour is set on that stroke
            // alone.
            currentLine.material = new Material(Shader.Find("Sprites/Default"));
            currentLine.material.color = LineColor;
            currentLine.positionCount = 0;
        }
        if (currentLine != null && Input.GetMouseButton(0))
        {
            Vector3 mouse = Input.mousePosition;
            // ScreenToWorldPoint reads z as the distance from the camera.
            Vector3 point = cam.ScreenToWorldPoint(new Vector3(mouse.x, mouse.y, Distance));
            int count = currentLine.positionCount;
            // 鼠标没动时不重复加点
            if (count == 0 || lastPoint != point)
            {
                currentLine.positionCount = count + 1;
                currentLine.SetPosition(count, point);
                lastPoint = point;
            }
        }
        else
        {
            // Releasing the button ends the stroke, and its GameObject stays as a child.
            currentLine = null;
        }
    }
}
