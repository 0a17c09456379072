/*
 * Shows one entry of a frame's PosPointList as a row. SetData stores the frame and index, copies
 * that point's AnyBarJoinType and sets the label and toggles to match. When a toggle under
 * BarJoinTypeGroupObject turns on, its GameObject name picks the join type and
 * OnUpdateAnyBarJoinTypeEvent reports the index and type. The stored FrameBase is never written
 * here.
 */
using UnityEngine;
using FairyGUI;
using Assets.Scripts.Comm;

public class UIPosPointItemData : MonoBehaviour
{
    public GameObject BarJoinTypeGroupObject;
    public UnityEngine.UI.Text Info;

    private int index = 0;
    public int Index
    {
        get { return index; }
        set { index = value; }
    }
    private FrameBase frameBase = null;
    public FrameBase FrameBase
    {
        get { return frameBase; }
        set { frameBase = value; }
    }

    /// <summary>
    /// Local copy of the chosen join type; SetData seeds it from the frame and toggle changes
    /// overwrite it.
    /// </summary>
    private AnyBarJoinType anyBarJoinType;


    public event System.Action<int, AnyBarJoinType> OnUpdateAnyBarJoinTypeEvent;



    // Use this for initialization
    void Start()
    {
        //监听图块类型修改
        var toggles = BarJoinTypeGroupObject.GetComponentsInChildren<UnityEngine.UI.Toggle>();
        // Listeners are added once in Start. Because tog is declared inside the loop, each closure
        // captures its own toggle.
        for (int i = 0; i < toggles.Length; i++)
        {
            var tog = toggles[i];
            tog.onValueChanged.AddListener((isOn) =>
            {
                DoFrameTypeJoin(isOn, tog.gameObject);
            });
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// 进行对射处理形式切换
    /// </summary>
    /// <param name="gameObject"></param>
    private void DoFrameTypeJoin(bool isOn, GameObject gameObject)
    {
        // Only a toggle turning on reports a type; turning one off is ignored.
        if (!isOn)
        {
            return;
        }

        if (gameObject.name == "Straight45")
        {
            anyBarJoinType = AnyBarJoinType.Straight45;
        }
        else if (gameObject.name == "StraightH")
        {
            anyBarJoinType = AnyBarJoinType.StraightH;
        }
        else if (gameObject.name == "StraightV")
        {
            anyBarJoinType = AnyBarJoinType.StraightV;
        }
        else
        {
            // Any toggle with an unrecognised name falls back to Straight45.
            anyBarJoinType = AnyBarJoinType.Straight45;
        }

        // Setting isOn in RefrenceFrameType also fires these listeners when the value changes, so
        // SetData after Start can raise this event again.
        OnUpdateAnyBarJoinTypeEvent(index, anyBarJoinType);
    }

    /// <summary>
    /// 刷新显示
    /// </summary>
    private void Refresh()
    {
        // For example, index 3 shows "编号 3:".
        Info.text = string.Format("编号 {0}:", index);
        RefrenceFrameType();
    }

    public void SetData(FrameBase _frameBase, int _index)
    {
        index = _index;
        frameBase = _frameBase;
        // _index must be a valid index into _frameBase.PosPointList.
        anyBarJoinType = _frameBase.PosPointList[_index].AnyBarJoinType;
        Refresh();
    }

    private void RefrenceFrameType()
    {
        var toggles = BarJoinTypeGroupObject.GetComponentsInChildren<UnityEngine.UI.Toggle>();
        for (int i = 0; i < toggles.Length; i++)
        {
            var tog = toggles[i];
            if (tog.gameObject.name == "Straight45")
            {
                // Each named toggle is on only when it matches the stored type, and any toggle
                // with another name is turned off.
                tog.isOn = anyBarJoinType == AnyBarJoinType.Straight45 ? true : false;
            }
            else if (tog.gameObject.name == "StraightH")
            {
                tog.isOn = anyBarJoinType == AnyBarJoinType.StraightH ? true : false;
            }
            else if (tog.gameObject.name == "StraightV")
            {
                tog.isOn = anyBarJoinType == AnyBarJoinType.StraightV ? true : false;
            }
            else
            {
                tog.isOn = false;
            }
        }
    }


}
