/*
 * Draws a closed outline for a polygon given as double-precision vertices. Assigning Vertices
 * stores the array and rebuilds a LineRenderer on a child named "LineFrame", creating that child
 * the first time. After Start registers with the notification center, "TwoMode" and "ThreeMode"
 * notifications show or hide that outline. With OutLine set to false, both the rebuild and the
 * mode handling return at once.
 */
using UnityEngine;
using Assets.Scripts.Comm;

public class AnyBarSelfMgr : MonoBehaviour
{
    public GameObject OwnGameObject;
    public GameObject OwnFrameGameObject;

    private Vector3d[] vertices;
    /// <summary>
    /// The setter rebuilds the outline immediately; the getter returns the stored array as it is.
    /// </summary>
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
    /// Reads vertices directly, so Vertices must be assigned before Count is used.
    /// </summary>
    public int Count
    {
        get
        {
            return vertices.Length;
        }
    }

    /// <summary>
    /// Checked at the top of SetLine and EnterMode; when false, neither one creates, updates nor
    /// toggles the line. Clearing it later leaves a line that already exists in place.
    /// </summary>
    public bool OutLine = true;

    /// <summary>
    /// 设置List
    /// </summary>
    /// <param name="value"></param>
    void SetVertices(Vector3d[] value)
    {
        // The array is stored even when OutLine is false, so the getter and Count still reflect
        // it.
        vertices = value;
        SetLine();
    }

    /// <summary>
    /// 刷新线条
    /// </summary>
    void SetLine()
    {
        if (!OutLine)
        {
            return;
        }

        try
        {
            LineRenderer line = null;
            // Searches direct children only; the loop doesn't break, so if several are named
            // "LineFrame" the last one wins.
            for (int i = 0; i < this.transform.childCount; i++)
            {
                if (this.transform.GetChild(i).gameObject.name == "LineFrame")
                {
                    line = this.transform.GetChild(i).GetComponent<LineRenderer>();
                }
            }

            // On the first call the child is created, offset along local z by OutLineOffset and
            // named "LineFrame", so later calls reuse it instead of adding new children.
            if (line == null)
            {
                GameObject emptyGameObject = new GameObject();
                emptyGameObject.transform.SetParent(this.gameObject.transform);
                emptyGameObject.transform.localPosition = new Vector3(0, 0, VirtualSunHouseHelper.OutLineOffset);
                emptyGameObject.name = "LineFrame";
                line = emptyGameObject.AddComponent<LineRenderer>();
            }

            //线段的数量
            line.positionCount = vertices.Length;
            //设置线段序列的各个端点的顶点位置信息
            line.SetPositions(CCMathHelper.TransVectorDToVectorArray(vertices));
            //闭合线条
            line.loop = true;
            //不接收阴影
            line.receiveShadows = false;
            //不投射阴影
            line.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            //设置线宽
            AnimationCurve curve = new AnimationCurve();
            // Gives a constant 0.5 along the whole line, so the drawn width is 0.5 × LinerWidth;
            // for example, LinerWidth 0.2 gives 0.1.
            curve.AddKey(0f, 0.5f);
            curve.AddKey(1f, 0.5f);
            line.widthCurve = curve;
            line.widthMultiplier = VirtualSunHouseHelper.LinerWidth;

            //圆滑度
            line.numCornerVertices = 90;
            //材质
            line.material = Resources.Load<Material>("Materials/FullLine");

            //这样设置以后，物体缩放后，线段也会跟着缩放。
            line.useWorldSpace = false;

            //显示在最上层
            line.sortingOrder = 1;
        }
        catch (System.Exception ex)
        {
            // Exceptions, such as the one from vertices.Length while Vertices is null, are logged
            // and swallowed, and the line keeps whatever settings were applied before the failure.
            Debug.Log(ex);
        }

    }

    void Start()
    {
        // Registers under "EnterMode", the same name as the handler below.
        NotificationCenter.DefaultCenter().AddObserver(this, "EnterMode");
    }

    /// <summary>
    /// Only the data string matters: "TwoMode" enables the line, "ThreeMode" disables it, and null
    /// data or any other string leaves it unchanged. It looks up an existing LineFrame but never
    /// creates one.
    /// </summary>
    void EnterMode(Notification note)
    {
        if (OutLine == false)
        {
            return;
        }

        if (note.data != null)
        {
            string model = (string)note.data;
            LineRenderer line = null;
            for (int i = 0; i < this.transform.childCount; i++)
            {
                if (this.transform.GetChild(i).gameObject.name == "LineFrame")
                {
                    line = this.transform.GetChild(i).GetComponent<LineRenderer>();
                }
            }

            if (model == "TwoMode")
            {
                if (line != null)
                {
                    line.enabled = true;
                }
            }
            else if (model == "ThreeMode")
            {
                if (line != null)
                {
                    line.enabled = false;
                }
            }

        }
    }
}
