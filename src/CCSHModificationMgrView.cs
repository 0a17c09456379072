/*
 * Opens the right-side editing panel for whatever VirtualSunHouseHelper.CurrentGameObject holds.
 * Init copies the panel and background objects from VirtualSunHouseHelper and hooks the
 * parameterless OnModificationClick to this object's Button, and pressing P calls it too. That
 * overload picks a panel from the object's name or from the TypeName of its GALSARENObjectScript
 * entry. The string overload picks one from a label kind and reads AnyInfoLabelData from the
 * selection's grandparent. Each path activates the panel, slides it in with DOTween, passes it the
 * model object, usually calls Refresh, and shows the background.
 */
using UnityEngine;
using Assets.Comm.Scripts;
using Assets.Scripts.Comm;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using Assets.Scripts.Views;
using strange.extensions.mediation.impl;


public class CCSHModificationMgrView : View
{
    /// <summary>
    /// Filled from VirtualSunHouseHelper by Init, which therefore has to run before either
    /// OnModificationClick overload.
    /// </summary>
    private GameObject backGround = null;
    private GameObject modiBar = null;
    private GameObject modiLeaf = null;
    private GameObject modiFoldableLeaf = null;
    private GameObject modiDoubleLeaf = null;
    private GameObject modiBarAncillary = null;
    private GameObject modiFrameBar = null;
    private GameObject modiPosPoint = null;
    private GameObject modiFrameValue = null;
    private GameObject modiGlass = null;
    private GameObject modiSashsGlass = null;

    internal void Init()
    {
        backGround = VirtualSunHouseHelper.BackgroundPanel;
        modiBar = VirtualSunHouseHelper.ModiBarObject;
        modiLeaf = VirtualSunHouseHelper.ModiLeafObject;
        modiFoldableLeaf = VirtualSunHouseHelper.ModiFoldableLeafObject;
        modiDoubleLeaf = VirtualSunHouseHelper.ModiDoubleLeafObject;
        modiBarAncillary = VirtualSunHouseHelper.ModiBarAncillaryObject;
        modiFrameBar = VirtualSunHouseHelper.ModiFrameBarObject;
        modiPosPoint = VirtualSunHouseHelper.ModiPosPointObject;
        modiFrameValue = VirtualSunHouseHelper.ModiFrameValueObject;
        modiGlass = VirtualSunHouseHelper.ModiGlassObject;
        modiSashsGlass = VirtualSunHouseHelper.ModiSashsGlassObject;
        // A Button is expected on this same GameObject, and its clicks go to the parameterless
        // overload.
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(OnModificationClick);
        
    }

    /// <summary>
    /// Polled every frame, so a P key press opens the editor for the current selection just as a
    /// button click does.
    /// </summary>
    public void Update ()
    {
        if(Input.GetKeyDown(KeyCode.P))
        {
            OnModificationClick();
        }
    }


    /// <summary>
    /// The checks run in order: name containing "FrameBar" (any case), then name containing
    /// "PosPoint" (case-sensitive), then a lookup in GALSARENObjectScript. An object that matches an
    /// earlier name check never reaches the lookup.
    /// </summary>
    public void OnModificationClick()
    {
        GameObject _target = VirtualSunHouseHelper.CurrentGameObject;
        // With nothing selected, both the click and the P key do nothing.
        if (_target == null)
            return;
        if(_target.name.ToLower().Contains("FrameBar".ToLower()))
        {
            //查找框当前选中需要修改的梃和其信息
            AnyFrame af = null;
            int _index = 0;
            // Searches every AnyFrame for a FrameBar whose AttachObject is the selection. The loop
            // does not stop at a match, so if two frames held it, the later one in dictionary
            // order would win.
            foreach(var item in VirtualSunHouseHelper.GALSARENObjectScript)
            {
                if (item.Value.TypeName == "AnyFrame")
                {
                    AnyFrame anyFrame = item.Value as AnyFrame;
                    if (anyFrame != null)
                    {
                        var f = anyFrame.FrameBarGroup.FindIndex(delegate (Assets.Scripts.Comm.FrameBar item1)
                        {
                            if(item1.AttachObject == _target)
                            {
                                return true;
                            }
                            return false;
                        });
                        // FindIndex returns -1 when this frame has no such bar. _index keeps its
                        // start value 0 but is only read once af has been set.
                        if(f>=0)
                        {
                            af = anyFrame;
                            _index = f;
                            
                            Debug.Log("Find   index:" + _index);
                        }
                    }
                }
            }

            if (af != null)
            {
                modiFrameBar.SetActive(true);
                // DOMoveX tweens the panel's world x over 0.5 seconds to Screen.width minus half
                // the panel width. For a 400 wide panel on a 1920 pixel screen the target is 1720,
                // so a panel with a centered pivot ends flush with the right edge. Every panel
                // below is placed the same way.
                modiFrameBar.GetComponent<RectTransform>().DOMoveX(Screen.width - modiFrameBar.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f, false).OnComplete(() => { });
                CCSHUIFrameBarView cc = modiFrameBar.GetComponent<CCSHUIFrameBarView>();
                // The panel is given the owning frame and the bar's index in its FrameBarGroup,
                // not the FrameBar itself.
                cc.SetBar(af,  _index);
                cc.Refresh();
                backGround.SetActive(true);
            }
        }
        else if(_target.name.Contains("PosPoint"))
        {
                // A PosPoint without a PosPointData component opens nothing. The panel receives
                // the point's FrameBase, and the index is only logged.
                PosPointData ppd = _target.GetComponent<PosPointData>();
                if (ppd != null)
                {
                    Debug.Log("Index is="+ppd.Index);
                    modiPosPoint.SetActive(true);
                    modiPosPoint.GetComponent<RectTransform>().DOMoveX(Screen.width - modiPosPoint.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f, false).OnComplete(() => { });
                    CCUIAnyPosPointView cc = modiPosPoint.GetComponent<CCUIAnyPosPointView>();
                    cc.SetFrame(ppd.FrameBase);
                    cc.Refresh();
                    backGround.SetActive(true);
                }
        }
        else if (VirtualSunHouseHelper.GALSARENObjectScript.ContainsKey(_target))
        {
            // The TypeName string picks the panel. Each branch casts with as and opens nothing
            // when the cast fails, and a TypeName not listed below opens nothing at all.
            GALSARENBase _value;
            VirtualSunHouseHelper.GALSARENObjectScript.TryGetValue(_target, out _value);
            if (_value != null)
            {
                if (_value.TypeName == "MullionBar")
                {
                    MullionBar mBar = _value as MullionBar;

                    if (mBar != null)
                    {
                        modiBar.SetActive(true);
                        modiBar.GetComponent<RectTransform>().DOMoveX(Screen.width - modiBar.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f, false).OnComplete(() => { });
                        CCSHUIBarView cc = modiBar.GetComponent<CCSHUIBarView>();
                        cc.SetBar(mBar);
                        cc.Refresh();
                        backGround.SetActive(true);
                    }
                }
                else if (_value.TypeName == "AnyGlassLeaf" || _value.TypeName == "AnyScreenLeaf")
                {
                    AnyLeaf _leaf = _value as AnyLeaf;
                    if (_leaf != null)
                    {
                        modiLeaf.SetActive(true);
                        modiLeaf.GetComponent<RectTransform>().DOMoveX(Screen.width - modiLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f, false).OnComplete(() => { });
                        CCSHUIAnyLeafView cc = modiLeaf.GetComponent<CCSHUIAnyLeafView>();
                        cc.SetLeaf(_leaf);
                        cc.Refresh();
                        backGround.SetActive(true);
                    }
                }
                else if (_value.TypeName == "AnyFoldableLeafGroup")
                {
                    AnyFoldableLeafGroup _leaf = _value as AnyFoldableLeafGroup;
                    if (_leaf != null)
                    {
                        modiFoldableLeaf.SetActive(true);
                        modiFoldableLeaf.GetComponent<RectTransform>().DOMoveX(Screen.width - modiFoldableLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f, false).OnComplete(() => { });
                        CCSHUIAnyFoldableLeafView cc = modiFoldableLeaf.GetComponent<CCSHUIAnyFoldableLeafView>();
                        cc.SetLeaf(_leaf);
                        backGround.SetActive(true);
                    }
                }
                else if (_value.TypeName == "AnyDoubleGlassLeaf" || _value.TypeName == "AnyDoubleScreenLeaf")
                {
                    AnyDoubleLeaf _leaf = _value as AnyDoubleLeaf;
                    if (_leaf != null)
                    {
                        modiDoubleLeaf.SetActive(true);
                        modiDoubleLeaf.GetComponent<RectTransform>().DOMoveX(Screen.width - modiDoubleLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f, false).OnComplete(() => { });
                        CCSHUIAnyDoubleLeafView cc = modiDoubleLeaf.GetComponent<CCSHUIAnyDoubleLeafView>();
                        cc.SetDoubleLeaf(_leaf);
                        cc.Refresh();
                        backGround.SetActive(true);

                    }
                }
                else if(_value.TypeName == "AnyGlass")
                {
                    AnyGlass _glass = _value as AnyGlass;
                    if (_glass != null)
                    {
                        modiGlass.SetActive(true);
                        modiGlass.GetComponent<RectTransform>().DOMoveX(Screen.width - modiGlass.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f, false).OnComplete(() => { });
                        CCSHUIAnyGlassView cc = modiGlass.GetComponent<CCSHUIAnyGlassView>();
                        cc.SetAnyGlass(_glass);
                        cc.Refresh();
                        backGround.SetActive(true);
                    }
                }
                else if (_value.TypeName == "AnyGlassSashs")
                {
                    AnyGlassSashs _glass = _value as AnyGlassSashs;
                    if (_glass != null)
                    {
                        modiSashsGlass.SetActive(true);
                        modiSashsGlass.GetComponent<RectTransform>().DOMoveX(Screen.width - modiSashsGlass.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f, false).OnComplete(() => { });
                        CCSHUIAnyGlassSashsView cc = modiSashsGlass.GetComponent<CCSHUIAnyGlassSashsView>();
                        cc.SetAnyGlassSashs(_glass);
                        cc.Refresh();
                        backGround.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles clicks on dimension labels, where _name is FrameValue, BarValue or ArcBarValue, and
    /// any other value opens nothing. The blocks are separate ifs, but because _name can equal only
    /// one of them, at most one runs.
    /// </summary>
    public void OnModificationClick(string _name)
    {
        GameObject _target = VirtualSunHouseHelper.CurrentGameObject;
        if (_target == null)
            return;
        
        if(_name == "FrameValue")
        {
            // The label data sits two levels above the clicked object, so the selection needs a
            // parent and a grandparent for this lookup.
            GameObject _parent = VirtualSunHouseHelper.CurrentGameObject.transform.parent.parent.gameObject;
            if (_parent == null)
                return;

            AnyInfoLabelData _anyInfoLabelData = _parent.GetComponent<AnyInfoLabelData>();
            if (_anyInfoLabelData == null)
                return;

            modiFrameValue.SetActive(true);
            modiFrameValue.GetComponent<RectTransform>().DOMoveX(Screen.width - modiFrameValue.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f, false).OnComplete(() => { });
            CCSHUIFrameValueView cc = modiFrameValue.GetComponent<CCSHUIFrameValueView>();
            cc.SetInfo(_anyInfoLabelData.anyInfoLabel);
            cc.Refresh();
            backGround.SetActive(true);
        }

        if(_name == "BarValue")
        {
            GameObject _parent = VirtualSunHouseHelper.CurrentGameObject.transform.parent.parent.gameObject;
            if (_parent == null)
                return;

            AnyInfoLabelData _anyInfoLabelData = _parent.GetComponent<AnyInfoLabelData>();
            if (_anyInfoLabelData == null)
                return;

            // as yields null for a bar that is not a MullionBar. The ancillary panel receives both
            // bars and the label exactly as they come out of the cast.
            MullionBar tmpMinBar = _anyInfoLabelData.attachMinBar as MullionBar;
            MullionBar tmpMaxBar = _anyInfoLabelData.attachMaxBar as MullionBar;

            modiBarAncillary.SetActive(true);
            modiBarAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width - modiBarAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f, false).OnComplete(() => { });
            CCSHUIBarAncillaryView cc = modiBarAncillary.GetComponent<CCSHUIBarAncillaryView>();
            cc.SetBar(tmpMinBar,tmpMaxBar,_anyInfoLabelData.anyInfoLabel);
            cc.Refresh();
            backGround.SetActive(true);
        }

        if(_name == "ArcBarValue")
        {
            GameObject _parent = VirtualSunHouseHelper.CurrentGameObject.transform.parent.parent.gameObject;
            if (_parent == null)
                return;

            AnyInfoLabelData _anyInfoLabelData = _parent.GetComponent<AnyInfoLabelData>();
            if (_anyInfoLabelData == null)
                return;

            FrameBar tmpMinBar = _anyInfoLabelData.attachMinBar as FrameBar;
            FrameBar tmpMaxBar = _anyInfoLabelData.attachMaxBar as FrameBar;
            //这里是弦高尺寸
            if (tmpMinBar != tmpMaxBar)
                return;

            FrameBar _arcBar = tmpMinBar;

            //查找框当前选中需要修改的梃和其信息
            int _index = _arcBar.OwnFrame.FrameBarGroup.FindIndex(delegate (Assets.Scripts.Comm.FrameBar item1)
            {
                if (item1 == _arcBar)
                {
                    return true;
                }
                return false;
            });

            // A bar no longer in its frame's list gives -1, and no panel opens.
            if(_index<0)
                return;

            modiFrameBar.SetActive(true);
            modiFrameBar.GetComponent<RectTransform>().DOMoveX(Screen.width - modiFrameBar.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f, false).OnComplete(() => { });
            CCSHUIFrameBarView cc = modiFrameBar.GetComponent<CCSHUIFrameBarView>();
            // This is the same frame-and-index hand-off as the FrameBar branch of the
            // parameterless overload, so both routes open the frame bar panel in the same way.
            cc.SetBar(_arcBar.OwnFrame, _index);
            cc.Refresh();
            backGround.SetActive(true);
        }
        
    }
}
