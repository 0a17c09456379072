/*
 * Draws an open polyline through the first OpenWayLength double-precision vertices, on a child
 * LineRenderer named "LineFrame" that is created on first use. Only assigning Vertices triggers a
 * rebuild, so OpenWayLength, OutLine and FullLine must be set before Vertices to affect the drawn
 * line. FullLine chooses between the "FullLine" and "HalfLine" materials. Unlike AnyBarSelfMgr,
 * this class draws no closing segment and handles no mode notifications.
 */
using UnityEngine;
using Assets.Scripts.Comm;

/// <summary>
/// 折线管理
/// </summary>
public class AnyOpenWaySelfMgr : MonoBehaviour
{
    private Vector3d[] vertices;
    public Vector3d[] Vertices
    {
        get
        {
            return vertices;
        }
        set
        {
            SetVertices(value);
        }
    }

    /// <summary>
    /// Number of points drawn. A value above vertices.Length makes vertices[i] throw, and the
    /// exception is logged by SetLine. The default of 0 yields an empty line.
    /// </summary>
    private int openWayLength = 0;
    public int OpenWayLength
    {
        get
        {
            return openWayLength;
        }
        set
        {
            openWayLength = value;
        }
    }

    /// <summary>
    /// Checked at the top of SetLine; when false, assigning Vertices stores the array but draws
    /// nothing.
    /// </summary>
    private bool outLine = true;
    public bool OutLine
    {
        get
        {
            return outLine;
        }
        set
        {
            outLine = value;
        }
    }


    private GameObject ownGameObject;
    public GameObject OwnGameObject
    {
        get
        {
            return ownGameObject;
        }
        set
        {
            ownGameObject = value;
        }
    }

    private GameObject ownFrameGameObject;
    public GameObject OwnFrameGameObject
    {
        get
        {
            return ownFrameGameObject;
        }
        set
        {
            ownFrameGameObject = value;
        }
    }

    /// <summary>
    /// True loads Materials/FullLine and false loads Materials/HalfLine; it is read only during
    /// SetLine.
    /// </summary>
    private bool fullLine = true;
    public bool FullLine
    {
        get
        {
            return fullLine;
        }
        set
        {
            fullLine = value;
        }
    }

    /// <summary>
    /// 设置List
    /// </summary>
    /// <param name="value"></param>
    void SetVertices(Vector3d[] value)
    {
        // Stored before SetLine runs, even when outLine is false.
        vertices = value;
        SetLine();
    }

    /// <summary>
    /// 刷新线条
    /// </summary>
    void SetLine()
    {
        if (!outLine)
        {
            return;
        }

        try
        {
            LineRenderer line = null;
            // Direct children only; if several are named "LineFrame", the last match is used.
            for (int i = 0; i < this.transform.childCount; i++)
            {
                if (this.transform.GetChild(i).gameObject.name == "LineFrame")
                {
                    line = this.transform.GetChild(i).GetComponent<LineRenderer>();
                }
            }

            // Created once and reused afterwards, raised by OutLineOffset along local z.
            if (line == null)
            {
                GameObject emptyGameObject = new GameObject();
                emptyGameObject.transform.SetParent(this.gameObject.transform);
                emptyGameObject.transform.localPosition = new Vector3(0, 0, VirtualSunHouseHelper.OutLineOffset);
                emptyGameObject.name = "LineFrame";
                line = emptyGameObject.AddComponent<LineRenderer>();
            }

            //线段的数量
            line.positionCount = openWayLength;
            //设置线段序列的各个端点的顶点位置信息
            for (int i = 0; i < openWayLength; i++)
            {
                // Converts each Vector3d with an explicit cast. For example, OpenWayLength 3 with
                // 5 vertices draws only vertices 0 to 2.
                line.SetPosition(i, (Vector3)vertices[i]);
            }

            //闭合线条
            line.loop = false;
            //不接收阴影
            line.receiveShadows = false;
            //不投射阴影
            line.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            //设置线宽
            AnimationCurve curve = new AnimationCurve();
            // Constant 0.5 along the line, scaled by LinerWidth through widthMultiplier.
            curve.AddKey(0f, 0.5f);
            curve.AddKey(1f, 0.5f);
            line.widthCurve = curve;
            line.widthMultiplier = VirtualSunHouseHelper.LinerWidth;

            //圆滑度
            line.numCornerVertices = 90;
            //材质
            line.material = Resources.Load<Material>("Materials/" + (fullLine ? "FullLine" : "HalfLine"));

            //这样设置以后，物体缩放后，线段也会跟着缩放。
            line.useWorldSpace = false;

            //显示在最上层
            line.sortingOrder = 1;
        }
        catch (System.Exception ex)
        {
            // Any failure, such as an index past the end of vertices, is logged and swallowed.
            Debug.Log(ex);
        }

    }
}
