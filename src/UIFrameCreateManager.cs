/*
 * Runs a Unity dialog that collects the settings for one new frame: its shape, its size, the side
 * it attaches on, how it joins its neighbour, a corner angle and a product picked through three
 * cascading dropdowns. Awake caches the Button and Dropdown components and wires their listeners.
 * Each OnEnable builds a fresh FrameParameter and shows either the first-frame size panel or the
 * follow-on panel with join-type buttons, depending on whether VirtualCCHelper.ReleationMap is
 * empty. Shape, join-type and arrow clicks write into shared fields. OK then reads the sizes,
 * places the frame against the frames already linked to frame 0, fills the parameter, raises
 * OnFrameSizeDetermined and fades the dialog out.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIFrameCreateManager : MonoBehaviour
{
    /// <summary>
    /// Scene ID of the existing frame the new one attaches to. CalP1Pt sets it to -1 for a first
    /// frame and to a neighbour's ID otherwise, and OnButtonOk copies it into the parameter.
    /// </summary>
    private int _dependOnID = -1;
    /// <summary>
    /// Shape buttons assigned in the Inspector. OnButtonClick identifies each one by its GameObject
    /// name, so a renamed object falls through to FrameType.Normal.
    /// </summary>
    public GameObject Button_Normal;
    public GameObject Button_UnfilledCorner;
    public GameObject Button_DoorWindow;
    public GameObject Button_SeparationArc;
    public GameObject Button_TriangleRoof;
    public GameObject Button_BevelEdgeWindow;
    public GameObject Button_ConjoinedArc;
    public GameObject Button_ConjoinedArcSecond;
    public GameObject Button_ArcFrame;
    public GameObject Button_TriangleFrame;
    /// <summary>
    /// Holds all ten shape button objects in declaration order. It is used only to reset their
    /// highlight colour, never for lookup.
    /// </summary>
    private List<GameObject> frameButtonList;
    /// <summary>
    /// Cached Button components. Each stays null when its Inspector object is unassigned, and in
    /// that case Awake registers no listener for it.
    /// </summary>
    private Button button_Normal;
    private Button button_UnfilledCorner;
    private Button button_DoorWindow;
    private Button button_SeparationArc;
    private Button button_TriangleRoof;
    private Button button_BevelEdgeWindow;
    private Button button_ConjoinedArc;
    private Button button_ConjoinedArcSecond;
    private Button button_ArcFrame;
    private Button button_TriangleFrame;
    /// <summary>
    /// ParameterGroup_Normal with Panel_Normal or Panel_DoorWindow serves the first frame.
    /// ParameterGroup_Other with Panel_Normal_Other and the join-type buttons serves every later
    /// frame.
    /// </summary>
    public GameObject ParameterGroup_Normal;
    public GameObject Panel_Normal;
    public GameObject Panel_DoorWindow;
    public GameObject ParameterGroup_Other;
    public GameObject Panel_Normal_Other;
    public GameObject Panel_CornerGroup;
    /// <summary>
    /// Parsed on OK into _cornerAngle, which is sent with the event whatever join type is selected,
    /// even when the corner group is hidden.
    /// </summary>
    public InputField CornerAngleInput;
    private float _cornerAngle = 90f;
    /// <summary>
    /// Arrow dropdown whose indices 0 to 3 select Right, Left, Top and Bottom in DoArrowGroup.
    /// </summary>
    public Dropdown ArrorGroup;
    public GameObject Button_OkObject;
    private Button button_Ok;
    public GameObject Button_CancelObject;
    private Button button_Cancel;
    /// <summary>
    /// OnEnable sets this from ReleationMap.Count. When true, CalWidthHeight reads Panel_Normal and
    /// CalP1Pt returns the origin. When false, CalWidthHeight reads Panel_Normal_Other and CalP1Pt
    /// places the frame beside existing ones.
    /// </summary>
    bool bFirst = true;
    /// <summary>
    /// Raised on OK with the filled FrameParameter reference and the corner angle. OnEnable
    /// replaces the field with a new object, so a receiver's copy is not altered by a later
    /// opening.
    /// </summary>
    public event Action<FrameParameter, float> OnFrameSizeDetermined;
    /// <summary>
    /// Awake wires every listener once. It is wrapped in try/catch, so an exception part-way, such
    /// as an unassigned object that is not null-checked, is logged and leaves the remaining
    /// listeners unregistered.
    /// </summary>
    private void Awake()
    {
        try
        {
            // Join type and side start as Null. For frames after the first, OnEnable replaces them
            // with Right and SeparationWithOutJoin.
            _frameJoinType = FrameJoinType.Null;
            _frameJoinPos = FrameJoinPos.Null;
            _p1MM = Vector2.zero;
            frameButtonList = new List<GameObject>();
            frameJoinTypeList = new List<GameObject>();
            // Each button follows the same two steps: fetch the Button only if the object is
            // assigned, then register only if a Button was found. The lambda passes the GameObject
            // so the handler can switch on its name.
            if (Button_Normal != null)
            {
                button_Normal = Button_Normal.GetComponent<Button>();
                
            }
            if (button_Normal != null)
            {
                button_Normal.onClick.AddListener(() =>
                {
                    OnButtonClick(Button_Normal);
                });
            }
            if (Button_UnfilledCorner != null)
            {
                button_UnfilledCorner = Button_UnfilledCorner.GetComponent<Button>();
                
            }
            if (button_UnfilledCorner != null)
            {
                button_UnfilledCorner.onClick.AddListener(() =>
                {
                    OnButtonClick(Button_UnfilledCorner);
                });
            }
            if (Button_DoorWindow != null)
            {
                button_DoorWindow = Button_DoorWindow.GetComponent<Button>();
            }
            if (button_DoorWindow != null)
            {
                button_DoorWindow.onClick.AddListener(() =>
                {
                    OnButtonClick(Button_DoorWindow);
                });
            }
            if (Button_SeparationArc != null)
            {
                button_SeparationArc = Button_SeparationArc.GetComponent<Button>();
            }
            if (button_SeparationArc != null)
            {
                button_SeparationArc.onClick.AddListener(() =>
                {
                    OnButtonClick(Button_SeparationArc);
                });
            }
            if (Button_ConjoinedArc != null)
            {
                button_ConjoinedArc = Button_ConjoinedArc.GetComponent<Button>();
            }
            if (button_ConjoinedArc != null)
            {
                button_ConjoinedArc.onClick.AddListener(() =>
                {
                    OnButtonClick(Button_ConjoinedArc);
                });
            }
            if (Button_ConjoinedArcSecond != null)
            {
                button_ConjoinedArcSecond = Button_ConjoinedArcSecond.GetComponent<Button>();
            }
            if (button_ConjoinedArcSecond != null)
            {
                button_ConjoinedArcSecond.onClick.AddListener(() =>
                {
                    OnButtonClick(Button_ConjoinedArcSecond);
                });
            }
            if (Button_ArcFrame != null)
            {
                button_ArcFrame = Button_ArcFrame.GetComponent<Button>();
            }
            if (button_ArcFrame != null)
            {
                button_ArcFrame.onClick.AddListener(() =>
                {
                    OnButtonClick(Button_ArcFrame);
                });
            }

            if (Button_TriangleRoof != null)
            {
                button_TriangleRoof = Button_TriangleRoof.GetComponent<Button>();
            }
            if (button_TriangleRoof != null)
            {
                button_TriangleRoof.onClick.AddListener(() =>
                {
                    OnButtonClick(Button_TriangleRoof);
                });
            }

            if (Button_TriangleFrame != null)
            {
                button_TriangleFrame = Button_TriangleFrame.GetComponent<Button>();
            }
            if (button_TriangleFrame != null)
            {
                button_TriangleFrame.onClick.AddListener(() =>
                {
                    OnButtonClick(Button_TriangleFrame);
                });
            }

            if (Button_BevelEdgeWindow != null)
            {
                button_BevelEdgeWindow = Button_BevelEdgeWindow.GetComponent<Button>();
            }
            if (button_BevelEdgeWindow != null)
            {
                button_BevelEdgeWindow.onClick.AddListener(() =>
                {
                    OnButtonClick(Button_BevelEdgeWindow);
                });
            }
            // Entries are added even when an Inspector field is empty. The highlight loops in
            // OnButtonClick and OnEnable call GetComponent on every entry.
            frameButtonList.Add(Button_Normal);
            frameButtonList.Add(Button_UnfilledCorner);
            frameButtonList.Add(Button_DoorWindow);
            frameButtonList.Add(Button_SeparationArc);
            frameButtonList.Add(Button_TriangleRoof);
            frameButtonList.Add(Button_BevelEdgeWindow);
            frameButtonList.Add(Button_ConjoinedArc);
            frameButtonList.Add(Button_ConjoinedArcSecond);
            frameButtonList.Add(Button_ArcFrame);
            frameButtonList.Add(Button_TriangleFrame);

            // The five join-type buttons are wired the same way, but they route to
            // OnFrameJoinTypeClick.
            if (SeparationWithJoinObject != null)
            {
                button_SeparationWithJoinObject = SeparationWithJoinObject.GetComponent<Button>();
            }
            if (button_SeparationWithJoinObject != null)
            {
                button_SeparationWithJoinObject.onClick.AddListener(() =>
                {
                    OnFrameJoinTypeClick(SeparationWithJoinObject);
                });
            }

            if (SeparationWithOutJoinObject != null)
            {
                button_SeparationWithOutJoinObject = SeparationWithOutJoinObject.GetComponent<Button>();
            }
            if (button_SeparationWithOutJoinObject != null)
            {
                button_SeparationWithOutJoinObject.onClick.AddListener(() =>
                {
                    OnFrameJoinTypeClick(SeparationWithOutJoinObject);
                });
            }

            if (MiddleInFrameObject != null)
            {
                button_MiddleInFrameObject = MiddleInFrameObject.GetComponent<Button>();
            }
            if (button_MiddleInFrameObject != null)
            {
                button_MiddleInFrameObject.onClick.AddListener(() =>
                {
                    OnFrameJoinTypeClick(MiddleInFrameObject);
                });
            }

            if (WithOutFrameCornerObject != null)
            {
                button_WithOutFrameCornerObject = WithOutFrameCornerObject.GetComponent<Button>();
            }
            if (button_WithOutFrameCornerObject != null)
            {
                button_WithOutFrameCornerObject.onClick.AddListener(() =>
                {
                    OnFrameJoinTypeClick(WithOutFrameCornerObject);
                });
            }

            if (WithFrameCornerObject != null)
            {
                button_WithFrameCornerObject = WithFrameCornerObject.GetComponent<Button>();
            }
            if (button_WithFrameCornerObject != null)
            {
                button_WithFrameCornerObject.onClick.AddListener(() =>
                {
                    OnFrameJoinTypeClick(WithFrameCornerObject);
                });
            }
            // This list drives the highlight reset and the bulk show or hide in
            // InitPanelNormalOther and SetPanelOtherUnActive.
            frameJoinTypeList.Add(SeparationWithJoinObject);
            frameJoinTypeList.Add(SeparationWithOutJoinObject);
            frameJoinTypeList.Add(MiddleInFrameObject);
            frameJoinTypeList.Add(WithOutFrameCornerObject);
            frameJoinTypeList.Add(WithFrameCornerObject);

            // The corner-angle group stays hidden until a corner join type (WithOutFrameCorner or
            // WithFrameCorner) is chosen.
            Panel_CornerGroup.SetActive(false);
            if (ArrorGroup != null)
            {
                ArrorGroup.onValueChanged.AddListener(DoArrowGroup);
            }
            if (Button_OkObject != null)
            {
                button_Ok = Button_OkObject.GetComponent<Button>();
            }
            if (button_Ok != null)
            {
                button_Ok.onClick.AddListener(() =>
                {
                    OnButtonOk();
                });
            }
            if (Button_CancelObject != null)
            {
                button_Cancel = Button_CancelObject.GetComponent<Button>();
            }
            if (button_Cancel != null)
            {
                button_Cancel.onClick.AddListener(() =>
                {
                    OnButtonCancel();
                });
            }
            // From here on the three product dropdowns are used without null checks. A missing
            // object throws into the catch, and these listeners are then not added.
            dropdownTop = DropDownObjectTop.GetComponent<Dropdown>();
            dropdownSecond = DropDownObjectSecond.GetComponent<Dropdown>();
            dropdownThird = DropDownObjectThird.GetComponent<Dropdown>();

            dropdownTop.onValueChanged.AddListener(DoDropDownTop);
            dropdownSecond.onValueChanged.AddListener(DoDropDownSecond);
            dropdownThird.onValueChanged.AddListener(DoDropDownThird);
        }
        catch (Exception ex)
        {

            Debug.LogError("Awake Error:" + ex.ToString());
        }

    }

    /// <summary>
    /// Maps the arrow dropdown index to a join side. Any index outside 0 to 3 falls back to Right.
    /// Afterwards the join buttons are re-evaluated, because Top and Bottom restrict them.
    /// </summary>
    private void DoArrowGroup(int value)
    {
        if (value == 0)
        {
            _frameJoinPos = FrameJoinPos.Right;
        }
        else if (value == 1)
        {
            _frameJoinPos = FrameJoinPos.Left;
        }
        else if (value == 2)
        {
            _frameJoinPos = FrameJoinPos.Top;
        }
        else if (value == 3)
        {
            _frameJoinPos = FrameJoinPos.Bottom;
        }
        else
        {
            _frameJoinPos = FrameJoinPos.Right;
        }
        RefrenshJoinType();
    }
    /// <summary>
    /// Re-enables all five join buttons, then disables those the current side and shape rule out.
    /// Top or Bottom disables both corner joins, and with ArcFrame or TriangleFrame also
    /// MiddleInFrame. For example, Top with ArcFrame leaves only the two separation buttons usable.
    /// Left, Right and Null disable nothing. _frameJoinType is not reset, so an earlier choice
    /// survives even if its button is now disabled. This needs _frameParameter, so OnEnable must
    /// have run.
    /// </summary>
    private void RefrenshJoinType()
    {
        button_SeparationWithJoinObject.interactable = true;
        button_SeparationWithOutJoinObject.interactable = true;
        button_MiddleInFrameObject.interactable = true;
        button_WithOutFrameCornerObject.interactable = true;
        button_WithFrameCornerObject.interactable = true;
        if (_frameJoinPos == FrameJoinPos.Top || _frameJoinPos == FrameJoinPos.Bottom)
        {
            button_WithOutFrameCornerObject.interactable = false;
            button_WithFrameCornerObject.interactable = false;
            if (_frameParameter.FrameType == FrameType.ArcFrame || _frameParameter.FrameType == FrameType.TriangleFrame)
            {
                button_MiddleInFrameObject.interactable = false;
            }
        }
    }
    /// <summary>
    /// Cancel raises no event and leaves all fields as they are. With a CanvasGroup, DOTween fades
    /// alpha to 0 over 0.5 s and then deactivates the dialog and BackGround. Without one, both are
    /// deactivated at once.
    /// </summary>
    private void OnButtonCancel()
    {
        CanvasGroup canvas = this.gameObject.GetComponent<CanvasGroup>();
        if (canvas != null)
        {
            canvas.DOFade(0, 0.5f).OnComplete(delegate ()
            {
                BackGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }
        else
        {
            BackGround.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The order matters: CalP1Pt uses _widthMM and _heightMM for Left and Bottom placement, so
    /// CalWidthHeight must run first. CalP1Pt can also change dimension-line flags on existing
    /// frames before any parse below fails.
    /// </summary>
    private void OnButtonOk()
    {
        CalWidthHeight();
        CalP1Pt();

        // float.Parse uses the current culture and throws on empty or non-numeric text. That
        // aborts OK before the event and before the dialog hides.
        _cornerAngle = float.Parse(CornerAngleInput.text);

        _frameParameter.type = CommandType.Create_Frame;
        _frameParameter.P1MM = _p1MM;
        _frameParameter.WidthMM = _widthMM;
        _frameParameter.HeightMM = _heightMM;
        _frameParameter.FrmJoinType = _frameJoinType;
        _frameParameter.FrmJoinPos = _frameJoinPos;
        // This is the third-level product Id, or the value OnEnable resets it to when no
        // third-level item was applied.
        _frameParameter.ProductID = productID;
        // DependOnID keeps the value from the previous OK when CalP1Pt returns early, for example
        // when frame 0 is missing.
        _frameParameter.DependOnID = _dependOnID;

        // The null check is needed because an event with no subscribers is null.
        if (OnFrameSizeDetermined != null)
        {
            OnFrameSizeDetermined(_frameParameter, _cornerAngle);
        }
        // This hides the dialog the same way as Cancel, but only after the event has been raised.
        CanvasGroup canvas = this.gameObject.GetComponent<CanvasGroup>();
        if (canvas != null)
        {
            canvas.DOFade(0, 0.5f).OnComplete(delegate ()
            {
                BackGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }
        else
        {
            BackGround.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// For DoorWindow nothing is read, so _widthMM and _heightMM keep their values from the
    /// previous OK, or 0 on the first use. For other shapes only direct children named
    /// WidthInputField and HeightInputField are read, and a missing one keeps its old value.
    /// </summary>
    void CalWidthHeight()
    {
        GameObject sizePanel;
        if (_frameParameter.FrameType != FrameType.DoorWindow)
        {
            if (bFirst == true)
            {
                sizePanel = Panel_Normal;
            }
            else
            {
                sizePanel = Panel_Normal_Other;
            }
            for (int i = 0; i < sizePanel.transform.childCount; i++)
            {
                GameObject item = sizePanel.transform.GetChild(i).gameObject;
                if (item.name == "WidthInputField")
                {
                    _widthMM = float.Parse(item.GetComponent<InputField>().text);
                }
                if (item.name == "HeightInputField")
                {
                    _heightMM = float.Parse(item.GetComponent<InputField>().text);
                }
            }
            // ArcFrame and TriangleFrame take their width from the touched frame, or frame 0 when
            // nothing is touched, and keep the typed height. For example, typing 1200 × 800 while
            // a 1500-wide frame is touched gives 1500 × 800.
            if (_frameParameter.FrameType == FrameType.ArcFrame || _frameParameter.FrameType == FrameType.TriangleFrame)
            {
                CCBase _base = VirtualCCHelper.GetCCBaseByGameObject(VirtualCCHelper.GetCurrentTouch());
                if (_base == null)
                {
                    VirtualCCHelper.ReleationMap.TryGetValue(0, out _base);
                }
                if (_base != null)
                {
                    _widthMM = _base.WidthMM;
                }
            }
        }
    }

    /// <summary>
    /// Walks depth-first from a frame through its left and right join bars and corner bars, adding
    /// every frame reached to frameList. A frame whose TypeName is not in this list is neither
    /// added nor walked through, so frames linked only through it are not collected.
    /// </summary>
    void UpdateLowFrame(CCBase _base, List<CCBase> frameList)
    {
        if (_base.TypeName == "Frame" || _base.TypeName == "FrameBEW" || _base.TypeName == "FrameTR" || _base.TypeName == "FrameSA" || _base.TypeName == "FrameCA" || _base.TypeName == "FrameCAS" || _base.TypeName == "FrameUC")
        {
            frameList.Add(_base);
            Frame frame = _base as Frame;
            frame.JoinBarLeftList.ForEach(x =>
            {
                x.FrameList.ForEach(item =>
                {
                    UpdateLowFrame(item, frameList);
                });
            });
            frame.JoinBarRightList.ForEach(x =>
            {
                x.FrameList.ForEach(item =>
                {
                    UpdateLowFrame(item, frameList);
                });
            });
            frame.CornerBarLeftList.ForEach(x =>
            {
                x.FrameList.ForEach(item =>
                {
                    UpdateLowFrame(item, frameList);
                });
            });
            frame.CornerBarRightList.ForEach(x =>
            {
                x.FrameList.ForEach(item =>
                {
                    UpdateLowFrame(item, frameList);
                });
            });
        }
    }

    /// <summary>
    /// Computes the new frame's lower-left start point in mm. It is (0,0) for the first frame. Left
    /// and Right joins are placed against the full horizontal extent of all connected frames, at y
    /// 0. Top joins sit on the touched frame, or on frame 0 when nothing is touched. Bottom joins
    /// sit under the leftmost frame.
    /// </summary>
    void CalP1Pt()
    {
        // Resetting to the origin first means every early return below, and an unmatched join
        // type, leaves (0,0).
        _p1MM = Vector2.zero;
        if (bFirst == true)
        {
            _dependOnID = -1;
            return;
        }
        else
        {
            // Only frames reachable from ReleationMap key 0 are considered. If frame 0's TypeName
            // is not one UpdateLowFrame accepts, the list is empty and Min below throws
            // InvalidOperationException.
            List<CCBase> _frameList = new List<CCBase>();
            CCBase _base = null;
            VirtualCCHelper.ReleationMap.TryGetValue(0, out _base);
            if (_base == null)
            {
                return;
            }
            UpdateLowFrame(_base, _frameList);
            // These give the horizontal extent of the connected frames. Frames at x 0 (width 1000)
            // and x 1050 (width 800) give minVal 0 and maxVal 1850.
            float minVal = _frameList.Min(x => x.P1MM.x);
            float maxVal = _frameList.Max(x => x.P1MM.x + x.WidthMM);
            // The frames are sorted by start x, so first is the leftmost start and last the
            // rightmost start. last is not necessarily the frame that ends at maxVal.
            List<CCBase> c = _frameList.OrderBy(x => x.P1MM.x).ToList();
            CCBase first = c.FirstOrDefault();
            CCBase last = c.LastOrDefault();
            // Top placement is measured from this frame: the touched one, or frame 0 when nothing
            // is touched. It need not be among the frames collected above.
            CCBase _ccbase2 = VirtualCCHelper.GetCCBaseByGameObject(VirtualCCHelper.GetCurrentTouch());
            if (_ccbase2 == null)
            {
                VirtualCCHelper.ReleationMap.TryGetValue(0, out _ccbase2);
            }
            // Left and Right attach to the outermost frame on that side and clear its dimension
            // line on the joined side. Top takes its ID from the touched frame, but clears hUpShow
            // on the rightmost-starting frame. UpdateInfo is called so the change shows at once.
            if (_frameJoinPos == FrameJoinPos.Left)
            {
                _dependOnID = VirtualCCHelper.GetIDByCCGameObject(first.AttachObject);
                Frame frame = first as Frame;
                if (frame != null)
                {
                    frame.vLeftShow = false;
                    frame.UpdateInfo();
                }
            }
            else if (_frameJoinPos == FrameJoinPos.Right)
            {
                _dependOnID = VirtualCCHelper.GetIDByCCGameObject(last.AttachObject);
                Frame frame = last as Frame;
                if (frame != null)
                {
                    frame.vRightShow = false;
                    frame.UpdateInfo();
                }
            }
            else if (_frameJoinPos == FrameJoinPos.Top)
            {
                _dependOnID = VirtualCCHelper.GetIDByCCGameObject(_ccbase2.AttachObject);
                Frame frame = last as Frame;
                if (frame != null)
                {
                    frame.hUpShow = false;
                    frame.UpdateInfo();
                }
            }
            else
            {
                // Bottom depends on the leftmost frame, and the new frame is placed under it.
                _dependOnID = VirtualCCHelper.GetIDByCCGameObject(first.AttachObject);
            }
            // Left and Right put the new frame at y 0 beside the extent. Top stacks it on _ccbase2
            // and Bottom hangs it under the leftmost frame. SeparationWithJoin leaves a
            // JoinBarWidthMM gap, WithOutFrameCorner a gap of AroundCornerHeadWidthMM +
            // AroundCornerSideWidthMM, and the others leave none. With the extent above and
            // JoinBarWidthMM 50, Right with SeparationWithJoin gives x 1900. A Null join type
            // matches no case and stays at (0,0).
            switch (_frameJoinType)
            {

                case FrameJoinType.SeparationWithJoin:
                    {
                        if (_frameJoinPos == FrameJoinPos.Left)
                        {
                            _p1MM = new Vector2(minVal - _widthMM - VirtualCCHelper.JoinBarWidthMM, 0);
                        }
                        else if (_frameJoinPos == FrameJoinPos.Right)
                        {
                            _p1MM = new Vector2(maxVal + VirtualCCHelper.JoinBarWidthMM, 0);
                        }
                        else if (_frameJoinPos == FrameJoinPos.Top)
                        {
                            _p1MM = _ccbase2.P1MM + new Vector2(0, _ccbase2.HeightMM + VirtualCCHelper.JoinBarWidthMM);
                        }
                        else if (_frameJoinPos == FrameJoinPos.Bottom)
                        {
                            // The new frame's own height is subtracted so that its top edge meets
                            // the leftmost frame's bottom, less the bar gap. A 1200-high frame
                            // under a frame at y 0 with a 50 bar starts at y -1250.
                            _p1MM = first.P1MM - new Vector2(0, _heightMM + VirtualCCHelper.JoinBarWidthMM);
                        }

                    }
                    break;
                case FrameJoinType.SeparationWithOutJoin:
                    {
                        if (_frameJoinPos == FrameJoinPos.Left)
                        {
                            _p1MM = new Vector2(minVal - _widthMM, 0);
                        }
                        else if (_frameJoinPos == FrameJoinPos.Right)
                        {
                            _p1MM = new Vector2(maxVal, 0);
                        }
                        else if (_frameJoinPos == FrameJoinPos.Top)
                        {
                            _p1MM = _ccbase2.P1MM + new Vector2(0, _ccbase2.HeightMM);
                        }
                        else if (_frameJoinPos == FrameJoinPos.Bottom)
                        {
                            _p1MM = first.P1MM - new Vector2(0, _heightMM);
                        }
                    }
                    break;
                case FrameJoinType.MiddleInFrame:
                    {
                        if (_frameJoinPos == FrameJoinPos.Left)
                        {
                            _p1MM = new Vector2(minVal - _widthMM, 0);
                        }
                        else if (_frameJoinPos == FrameJoinPos.Right)
                        {
                            _p1MM = new Vector2(maxVal, 0);
                        }
                        else if (_frameJoinPos == FrameJoinPos.Top)
                        {
                            _p1MM = _ccbase2.P1MM + new Vector2(0, _ccbase2.HeightMM);
                        }
                        else if (_frameJoinPos == FrameJoinPos.Bottom)
                        {
                            _p1MM = first.P1MM - new Vector2(0, _heightMM);
                        }
                    }
                    break;
                case FrameJoinType.WithOutFrameCorner:
                    {
                        if (_frameJoinPos == FrameJoinPos.Left)
                        {
                            // The corner gap widens the offset on the outer side. A 1000-wide
                            // frame left of minVal 0 with a corner total c starts at x -1000 - c.
                            _p1MM = new Vector2(minVal - _widthMM - (VirtualCCHelper.AroundCornerHeadWidthMM + VirtualCCHelper.AroundCornerSideWidthMM), 0);
                        }
                        else if (_frameJoinPos == FrameJoinPos.Right)
                        {
                            _p1MM = new Vector2(maxVal + (VirtualCCHelper.AroundCornerHeadWidthMM + VirtualCCHelper.AroundCornerSideWidthMM), 0);
                        }
                        else if (_frameJoinPos == FrameJoinPos.Top)
                        {
                            _p1MM = _ccbase2.P1MM + new Vector2(0, _ccbase2.HeightMM + (VirtualCCHelper.AroundCornerHeadWidthMM + VirtualCCHelper.AroundCornerSideWidthMM));
                        }
                        else if (_frameJoinPos == FrameJoinPos.Bottom)
                        {
                            _p1MM = first.P1MM - new Vector2(0, _heightMM + (VirtualCCHelper.AroundCornerHeadWidthMM + VirtualCCHelper.AroundCornerSideWidthMM));
                        }
                    }
                    break;
                case FrameJoinType.WithFrameCorner:
                    {
                        if (_frameJoinPos == FrameJoinPos.Left)
                        {
                            _p1MM = new Vector2(minVal - _widthMM, 0);
                        }
                        else if (_frameJoinPos == FrameJoinPos.Right)
                        {
                            _p1MM = new Vector2(maxVal, 0);
                        }
                        else if (_frameJoinPos == FrameJoinPos.Top)
                        {
                            _p1MM = _ccbase2.P1MM + new Vector2(0, _ccbase2.HeightMM);
                        }
                        else if (_frameJoinPos == FrameJoinPos.Bottom)
                        {
                            _p1MM = first.P1MM - new Vector2(0, _heightMM);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Greys every shape button, marks the clicked one red and maps its name to a FrameType, with
    /// unknown names becoming Normal. The panel is chosen from VirtualCCHelper.ObjectScript.Count
    /// rather than bFirst. RefrenshJoinType runs last, because ArcFrame and TriangleFrame narrow
    /// the allowed joins.
    /// </summary>
    private void OnButtonClick(GameObject gameObject)
    {
        frameButtonList.ForEach(x =>
        {
            var image = x.GetComponent<Image>();
            image.color = new Color(0.754f, 0.754f, 0.754f, 1);
        });
        gameObject.GetComponent<Image>().color = new Color(1, 0, 0, 1);
        switch (gameObject.name)
        {
            case "Normal":
                _frameParameter.FrameType = FrameType.Normal;
                break;
            case "UnfilledCorner":
                _frameParameter.FrameType = FrameType.UnfilledCorner;
                break;
            case "DoorWindow":
                _frameParameter.FrameType = FrameType.DoorWindow;
                break;
            case "SeparationArc":
                _frameParameter.FrameType = FrameType.SeparationArc;
                break;
            case "ConjoinedArc":
                _frameParameter.FrameType = FrameType.ConjoinedArc;
                break;
            case "ConjoinedArcSecond":
                _frameParameter.FrameType = FrameType.ConjoinedArcSecond;
                break;
            case "TriangleRoof":
                _frameParameter.FrameType = FrameType.TriangleRoof;
                break;
            case "BevelEdgeWindow":
                _frameParameter.FrameType = FrameType.BevelEdgeWindow;
                break;
            case "ArcFrame":
                _frameParameter.FrameType = FrameType.ArcFrame;
                break;
            case "TriangleFrame":
                _frameParameter.FrameType = FrameType.TriangleFrame;
                break;
            default:
                _frameParameter.FrameType = FrameType.Normal;
                break;
        }
        if (VirtualCCHelper.ObjectScript.Count == 0)
        {
            SetPanelNormalUnActive();
            InitPanelNormal();
            SetPanelOtherUnActive();
        }
        else
        {
            SetPanelNormalUnActive();
            SetPanelOtherUnActive();
            InitPanelNormalOther();
        }
        RefrenshJoinType();
    }
    /// <summary>
    /// Resets the join buttons to white and marks the clicked one red. Both corner types reveal the
    /// corner-angle group and the other types hide it. Unknown names fall back to
    /// SeparationWithJoin. Unity does not raise onClick for a button that is not interactable, so
    /// disabled types cannot be picked here.
    /// </summary>
    private void OnFrameJoinTypeClick(GameObject gameObject)
    {
        frameJoinTypeList.ForEach(x =>
        {
            var image = x.GetComponent<Image>();
            image.color = new Color(1, 1, 1, 1);
        });
        gameObject.GetComponent<Image>().color = new Color(1, 0, 0, 1);
        switch (gameObject.name)
        {
            case "SeparationWithJoin":
                _frameJoinType = FrameJoinType.SeparationWithJoin;
                Panel_CornerGroup.SetActive(false);
                break;
            case "SeparationWithOutJoin":
                _frameJoinType = FrameJoinType.SeparationWithOutJoin;
                Panel_CornerGroup.SetActive(false);
                break;
            case "MiddleInFrame":
                _frameJoinType = FrameJoinType.MiddleInFrame;
                Panel_CornerGroup.SetActive(false);
                break;
            case "WithOutFrameCorner":
                _frameJoinType = FrameJoinType.WithOutFrameCorner;
                Panel_CornerGroup.SetActive(true);
                break;
            case "WithFrameCorner":
                _frameJoinType = FrameJoinType.WithFrameCorner;
                Panel_CornerGroup.SetActive(true);
                break;
            default:
                _frameJoinType = FrameJoinType.SeparationWithJoin;
                Panel_CornerGroup.SetActive(false);
                break;
        }

    }

    /// <summary>
    /// Runs after Awake on first activation and again on every re-show. It rebuilds the product
    /// cascade, clears highlights and replaces _frameParameter, so no shape is highlighted while
    /// FrameType is already Normal.
    /// </summary>
    private void OnEnable()
    {
        BackGround.SetActive(true);
        productID = 666666;

        dropdownTop.options.Clear();
        dropdownSecond.options.Clear();
        dropdownThird.options.Clear();
        TopDropDownDic.Clear();
        // i counts only the accepted top-level items, so dictionary keys line up with option
        // indices 0..n-1.
        int i = 0;
        if (VirtualCCHelper.ProductInfoData != null)
        {
            dropdownTop.interactable = true;
            foreach (var item in VirtualCCHelper.ProductInfoData.ProductInfoList)
            {
                if (item.ParentId == 0)
                {
                    Dropdown.OptionData optionDate = new Dropdown.OptionData();
                    optionDate.text = item.Name;
                    dropdownTop.options.Add(optionDate);
                    TopDropDownDic.Add(i++, item);
                }
            }
            if (TopDropDownDic.Count > 0)
            {
                // Setting an unchanged value does not raise onValueChanged, so the cascade is
                // applied directly. If the value did change, the listener also fires and the
                // cascade simply rebuilds twice.
                dropdownTop.value = 0;
                dropdownTop.captionText.text = dropdownTop.options[0].text;
                DoDropDownTop(0);
            }

        }
        else
        {
            // Without product data all three dropdowns are disabled and productID keeps its reset
            // value.
            dropdownTop.interactable = false;
            dropdownSecond.interactable = false;
            dropdownThird.interactable = false;
        }



        frameButtonList.ForEach(x =>
        {
            var image = x.GetComponent<Image>();
            image.color = new Color(0.754f, 0.754f, 0.754f, 1);
        });
        frameJoinTypeList.ForEach(x =>
        {
            var image = x.GetComponent<Image>();
            image.color = new Color(1, 1, 1, 1);
        });

        // Uses the current _p1MM (from the last OK, or zero), a default 2000 × 2000 size and the
        // join settings as they stand before the defaults below. OnButtonOk overwrites every one
        // of these before the event.
        _frameParameter = new FrameParameter(_p1MM, 2000, 2000, _frameJoinType, _frameJoinPos, FrameType.Normal, DoorWindowType.Null);
        SetPanelNormalUnActive();
        InitPanelNormal();
        SetPanelOtherUnActive();
        if (VirtualCCHelper.ReleationMap.Count == 0)
        {
            // With no frames yet the first-frame panel is shown again. This repeats the three
            // calls above.
            bFirst = true;
            SetPanelNormalUnActive();
            InitPanelNormal();
            SetPanelOtherUnActive();
        }
        else
        {
            bFirst = false;
            // Later frames default to Right and SeparationWithOutJoin. The field is set directly
            // because assigning ArrorGroup.value 0 raises DoArrowGroup only when the value
            // changes. No join button is highlighted for this default.
            _frameJoinPos = FrameJoinPos.Right;
            ArrorGroup.value = 0;
            _frameJoinType = FrameJoinType.SeparationWithOutJoin;
            SetPanelNormalUnActive();
            SetPanelOtherUnActive();
            InitPanelNormalOther();
        }
    }

    /// <summary>
    /// Hides the whole first-frame size group, including both of its size panels.
    /// </summary>
    private void SetPanelNormalUnActive()
    {
        Panel_Normal.SetActive(false);
        Panel_DoorWindow.SetActive(false);
        ParameterGroup_Normal.SetActive(false);
    }

    /// <summary>
    /// Shows the first-frame group with the door-window panel for DoorWindow and the normal size
    /// panel for every other shape.
    /// </summary>
    private void InitPanelNormal()
    {
        ParameterGroup_Normal.SetActive(true);
        if (_frameParameter.FrameType == FrameType.DoorWindow)
        {
            Panel_DoorWindow.SetActive(true);
        }
        else
        {
            Panel_Normal.SetActive(true);
        }
    }

    /// <summary>
    /// Panel_Normal_Other is shown for every shape, and all five join-type buttons are made
    /// visible.
    /// </summary>
    private void InitPanelNormalOther()
    {
        ParameterGroup_Other.SetActive(true);
        if (_frameParameter.FrameType == FrameType.DoorWindow)
        {
            Panel_Normal_Other.SetActive(true);
        }
        else
        {
            Panel_Normal_Other.SetActive(true);
        }
        frameJoinTypeList.ForEach(x =>
        {
            x.SetActive(true);
        });
    }
    /// <summary>
    /// Hides the follow-on group, its size panel and all join-type buttons.
    /// </summary>
    private void SetPanelOtherUnActive()
    {
        frameJoinTypeList.ForEach(x =>
        {
            x.SetActive(false);
        });
        Panel_Normal_Other.SetActive(false);
        ParameterGroup_Other.SetActive(false);
    }

    /// <summary>
    /// Only DoDropDownThird changes this. It is reset on every OnEnable, so a closed and reopened
    /// dialog forgets the previous product.
    /// </summary>
    int productID = 666666;
    public GameObject DropDownObjectTop;
    public GameObject DropDownObjectSecond;
    public GameObject DropDownObjectThird;
    /// <summary>
    /// Each dictionary maps an option index at its level to the product item behind it. A level is
    /// rebuilt whenever its parent selection changes.
    /// </summary>
    Dictionary<int, ProductInfoKS> TopDropDownDic = new Dictionary<int, ProductInfoKS>();
    Dictionary<int, ProductInfoKS> SecondDropDownDic = new Dictionary<int, ProductInfoKS>();
    Dictionary<int, ProductInfoKS> ThirdDropDownDic = new Dictionary<int, ProductInfoKS>();
    private Dropdown dropdownTop;
    private Dropdown dropdownSecond;
    private Dropdown dropdownThird;
    /// <summary>
    /// An index with no entry, such as from an empty list, leaves productID unchanged.
    /// </summary>
    private void DoDropDownThird(int arg0)
    {
        if (ThirdDropDownDic.ContainsKey(arg0))
        {
            ProductInfoKS productInfoKS = ThirdDropDownDic[arg0];
            productID = productInfoKS.Id;
        }
    }

    /// <summary>
    /// Shows and clears the third level before checking the selected item. The third level is
    /// filled only when that item's Id is zero or less. A positive Id returns with the third
    /// dropdown shown but empty, and productID unchanged.
    /// </summary>
    private void DoDropDownSecond(int arg0)
    {
        if (SecondDropDownDic.ContainsKey(arg0))
        {
            DropDownObjectThird.SetActive(true);
            ThirdDropDownDic.Clear();
            dropdownThird.options.Clear();
            ProductInfoKS productInfoKS = SecondDropDownDic[arg0];
            if (productInfoKS.Id > 0)
            {
                return;
            }
            int i = 0;
            if (VirtualCCHelper.ProductInfoData != null)
            {
                foreach (var item in VirtualCCHelper.ProductInfoData.ProductInfoList)
                {
                    if (item.ParentId == productInfoKS.Id)
                    {
                        Dropdown.OptionData optionDate = new Dropdown.OptionData();
                        optionDate.text = item.Name;
                        dropdownThird.options.Add(optionDate);
                        ThirdDropDownDic.Add(i++, item);
                    }
                }
            }
            // The first option is applied through DoDropDownThird(0) and its text is written into
            // the caption. dropdownThird.value itself is not changed here.
            if (dropdownThird.options.Count > 0)
            {
                dropdownThird.captionText.text = dropdownThird.options[0].text;
                DoDropDownThird(0);
            }
            dropdownThird.RefreshShownValue();
        }
    }

    /// <summary>
    /// Clears both lower levels, fills the second with children of the chosen top item and hides
    /// the third until a second-level item is applied. When the top item has no children, the
    /// second dropdown is shown empty and productID stays as it was.
    /// </summary>
    private void DoDropDownTop(int arg0)
    {
        if (TopDropDownDic.ContainsKey(arg0))
        {
            DropDownObjectSecond.SetActive(true);
            DropDownObjectThird.SetActive(false);
            SecondDropDownDic.Clear();
            ThirdDropDownDic.Clear();
            dropdownSecond.options.Clear();
            dropdownThird.options.Clear();
            int id = TopDropDownDic[arg0].Id;
            int i = 0;
            if (VirtualCCHelper.ProductInfoData != null)
            {
                foreach (var item in VirtualCCHelper.ProductInfoData.ProductInfoList)
                {
                    if (item.ParentId == id)
                    {
                        Dropdown.OptionData optionDate = new Dropdown.OptionData();
                        optionDate.text = item.Name;
                        dropdownSecond.options.Add(optionDate);
                        SecondDropDownDic.Add(i++, item);
                    }
                }
                dropdownSecond.RefreshShownValue();
            }
            // Applying the first second-level item directly makes the cascade reach the third
            // level without a user click.
            if (dropdownSecond.options.Count > 0)
            {
                dropdownSecond.captionText.text = dropdownSecond.options[0].text;
                DoDropDownSecond(0);
            }
            dropdownSecond.RefreshShownValue();
        }
    }
    /// <summary>
    /// Join-type button objects. Their names must match the cases in OnFrameJoinTypeClick.
    /// </summary>
    public GameObject SeparationWithJoinObject;
    public GameObject SeparationWithOutJoinObject;
    public GameObject MiddleInFrameObject;
    public GameObject WithOutFrameCornerObject;
    public GameObject WithFrameCornerObject;
    private List<GameObject> frameJoinTypeList;

    private Button button_SeparationWithJoinObject;
    private Button button_SeparationWithOutJoinObject;
    private Button button_MiddleInFrameObject;
    private Button button_WithOutFrameCornerObject;
    private Button button_WithFrameCornerObject;
    /// <summary>
    /// Working values written on OK. They persist across openings, so a DoorWindow OK reuses the
    /// previous width and height.
    /// </summary>
    private Vector2 _p1MM;
    private float _widthMM;
    private float _heightMM;
    /// <summary>
    /// Null until the first OnEnable, which replaces it on every opening. RefrenshJoinType and
    /// CalWidthHeight read it.
    /// </summary>
    private FrameParameter _frameParameter = null;
    private FrameJoinType _frameJoinType = FrameJoinType.Null;
    private FrameJoinPos _frameJoinPos = FrameJoinPos.Null;
    /// <summary>
    /// Backdrop that OnEnable shows and that OK and Cancel hide together with the dialog.
    /// </summary>
    public GameObject BackGround;
}
