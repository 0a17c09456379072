/*
 * Opens the edit panel that matches the current scene selection: the panel slides in from the
 * right edge, and a shared background is shown behind it. Awake first parks every panel just past
 * the right side of the screen and deactivates it, so later show calls start from off screen. The
 * parameterless OnModificationClick looks the selection up in VirtualCCHelper.ObjectScript and
 * picks panels by TypeName string or by type cast. The string overload treats the selection as a
 * clicked dimension label, goes up two transform levels and scans all registered scripts for the
 * frame that owns that label. Each show step activates a panel, tweens it to Screen.width minus
 * half its width, hands the found object to the panel's view component and refreshes it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using strange.extensions.mediation.impl;
using Assets.Scripts.Interface;
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
/// <summary>
/// A strange mediation View that holds one panel GameObject per editable kind and routes each
/// selection to the right panel. Every panel field except ModiWall is used with no null check, so
/// each must be assigned in the scene. Each panel must also carry the CCUI view component its show
/// branch fetches; otherwise GetComponent returns null and the following call throws.
/// </summary>
public class CCModificationMgrView : View
{


    /// <summary>
    /// Shared backdrop. Every show branch switches it on after setting up its panel, and Init
    /// leaves it inactive.
    /// </summary>
    public GameObject BackGround;
    /// <summary>
    /// Panel for scripts whose TypeName is "Frame", with a CCUIFrameView. The other ModiFrame*
    /// fields follow the same pattern, each with the view for its own frame type, and each is also
    /// opened from dimension labels by the string overload.
    /// </summary>
    public GameObject ModiFrame;
    public GameObject ModiFrameBEW;
    public GameObject ModiFrameTR;
    public GameObject ModiFrameSA;
    public GameObject ModiFrameCA;
    public GameObject ModiFrameCAS;
    public GameObject ModiFrameA;
    public GameObject ModiFrameTF;
    public GameObject ModiFrameUC;
    /// <summary>
    /// Panel for any script that casts to Bar, shown through its CCUIBarView.
    /// </summary>
    public GameObject ModiBar;
    /// <summary>
    /// Leaf panel, chosen by a cast to Leaf. The LeafInLeaf, DoubleLeaf, Sash and FoldLeaf panels
    /// below are each chosen by their own independent cast, not by TypeName.
    /// </summary>
    public GameObject ModiLeaf;
    public GameObject ModiLeafInLeaf;
    public GameObject ModiDoubleLeaf;
    public GameObject ModiSash;
    public GameObject ModiFoldLeaf;
    /// <summary>
    /// Ancillary panels are opened only by OnModificationClick(string), when a frame outline label
    /// or a top-height label is clicked. Each carries a CCUI…AncillaryView that receives the owning
    /// frame script.
    /// </summary>
    public GameObject ModiFrameAncillary;
    /// <summary>
    /// Opened for bar dimension labels. Its CCUIBarAncillaryView receives a freshly built
    /// BarAncillaryGroup together with the frame script that owns the bar.
    /// </summary>
    public GameObject ModiBarAncillary;
    public GameObject ModiFrameBEWAncillary;
    public GameObject ModiFrameTRAncillary;
    public GameObject ModiFrameSAAncillary;
    public GameObject ModiFrameCAAncillary;
    public GameObject ModiFrameCASAncillary;
    /// <summary>
    /// Shown when TypeName is "JoinBar". ModiCornerBarGroup below is shown the same way for
    /// "CornerBarGroup".
    /// </summary>
    public GameObject ModiJoinBar;
    public GameObject ModiCornerBarGroup;
    /// <summary>
    /// Shown only for a Glass whose CircleHoleList and RectHoleList are both non-null.
    /// </summary>
    public GameObject ModiGlass;
    /// <summary>
    /// Optional panel. Awake and the Wall show branch both skip it when it is unassigned, so scenes
    /// without it keep working and Wall selections simply open nothing.
    /// </summary>
    public GameObject ModiWall;
    /// <summary>
    /// Shown for any script that casts to SecurityFrame.
    /// </summary>
    public GameObject ModiSecurityFrame;

    /// <summary>
    /// Parks every panel off the right edge and hides it before any show call can run. Each target
    /// x is Screen.width plus half the panel's sizeDelta.x plus a 10-unit margin. With Screen.width
    /// 1920 and a 400-wide panel, the target is 1920 + 200 + 10 = 2130; with a centered pivot, that
    /// puts the panel's left edge 10 past the screen. SetActive(false) runs in OnComplete, so each
    /// panel stays active while its tween moves it and is hidden only once the move ends.
    /// </summary>
    void Awake()
    {
        // Near-instant duration shared by every parking tween, so the panels are off screen and
        // inactive almost immediately.
        float duration = 0.01f;
        ModiFrame.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrame.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrame.SetActive(false);
        });
        ModiFrameA.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameA.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrameA.SetActive(false);
        });
        ModiFrameTF.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameTF.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrameTF.SetActive(false);
        });
        ModiFrameUC.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameUC.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrameUC.SetActive(false);
        });
        ModiFrameBEW.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameBEW.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrameBEW.SetActive(false);
        });
        ModiFrameTR.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameTR.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrameTR.SetActive(false);
        });
        ModiFrameSA.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameSA.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrameSA.SetActive(false);
        });
        ModiFrameCA.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameCA.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrameCA.SetActive(false);
        });
        ModiBar.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiBar.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiBar.SetActive(false);
        });
        ModiFrameCAS.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameCAS.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrameCAS.SetActive(false);
        });
        ModiLeaf.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiLeaf.SetActive(false);
        });
        // Uses a literal 0.1 s instead of duration, so this panel is deactivated slightly later
        // than the others.
        ModiLeafInLeaf.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiLeafInLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, 0.1f).OnComplete(() => {
            ModiLeafInLeaf.SetActive(false);
        });
        ModiDoubleLeaf.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiDoubleLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiDoubleLeaf.SetActive(false);
        });
        ModiSash.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiSash.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiSash.SetActive(false);
        });
        ModiFoldLeaf.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFoldLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFoldLeaf.SetActive(false);
        });
        ModiFrameAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrameAncillary.SetActive(false);
        });
        ModiFrameBEWAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameBEWAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrameBEWAncillary.SetActive(false);
        });
        ModiFrameTRAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameTRAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrameTRAncillary.SetActive(false);
        });
        ModiFrameSAAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameSAAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrameSAAncillary.SetActive(false);
        });
        ModiFrameCAAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameCAAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrameCAAncillary.SetActive(false);
        });
        ModiBarAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiBarAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiBarAncillary.SetActive(false);
        });
        ModiFrameCASAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiFrameCASAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiFrameCASAncillary.SetActive(false);
        });
        ModiJoinBar.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiJoinBar.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiJoinBar.SetActive(false);
        });
        ModiCornerBarGroup.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiCornerBarGroup.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiCornerBarGroup.SetActive(false);
        });
        ModiGlass.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiGlass.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiGlass.SetActive(false);
        });
        // ModiWall may be unassigned. Skipping it here matches the null check in the Wall branch
        // of OnModificationClick.
        if (ModiWall != null)
        {
            ModiWall.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiWall.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
                ModiWall.SetActive(false);
            });
        }
        ModiSecurityFrame.GetComponent<RectTransform>().DOMoveX(Screen.width + ModiSecurityFrame.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10.0f, duration).OnComplete(() => {
            ModiSecurityFrame.SetActive(false);
        });
    }

    /// <summary>
    /// Leaves BackGround inactive. The brief activation first lets Unity run Awake and OnEnable on
    /// its components if they have not run yet, and the deactivation right after runs OnDisable, so
    /// nothing is visible afterwards.
    /// </summary>
    internal void Init()
    {
        BackGround.SetActive(true);
        BackGround.SetActive(false);
    }

    /// <summary>
    /// Shows the edit panel or panels for the current selection. It returns silently when nothing
    /// is selected, or when the resolved object is not a key of ObjectScript. Frame variants,
    /// JoinBar and CornerBarGroup are matched by TypeName text and then cast. Bar, Glass, Leaf,
    /// SecurityFrame, LeafInLeaf, DoubleLeaf, BaseSash, FoldLeaf and Wall are matched by cast
    /// alone. All the tests are separate ifs, not else-if, so a script that passes several of them
    /// activates each matching panel, in source order.
    /// </summary>
    public void OnModificationClick()
    {
        GameObject selectobj = VirtualCCHelper.CurrentGameObject;
        // Nothing selected: no panel opens and BackGround is left as it was.
        if (selectobj == null)
        {
            return;
        }

        // A selected piece whose SelfManager.typeName equals the ToString text of BarPosition
        // Left, Right, Top or Bottom stands for its parent. The parent is then used for the
        // dictionary lookup below. A selection without SelfManager, or with any other typeName, is
        // looked up as it is.
        SelfManager sm = selectobj.GetComponent<SelfManager>();
        if (sm != null)
        {
            if (sm.typeName == BarPosition.Left.ToString()
                || sm.typeName == BarPosition.Right.ToString()
                || sm.typeName == BarPosition.Top.ToString()
                || sm.typeName == BarPosition.Bottom.ToString()
                )
            {
                // Only one level is climbed; the immediate parent replaces the selection.
                selectobj = selectobj.transform.parent.gameObject;
            }
        }
        // ContainsKey guards the lookup. TryGetValue then fills objScript, and a null stored value
        // falls through the next check with no panel opened.
        if (VirtualCCHelper.ObjectScript.ContainsKey(selectobj))
        {
            CCBase objScript;
            VirtualCCHelper.ObjectScript.TryGetValue(selectobj, out objScript);
            if (objScript != null)
            {
                // For the string-matched kinds, both the TypeName text and the cast must agree. A
                // script whose TypeName is "Frame" but which is not a Frame opens nothing in this
                // block.
                if (objScript.TypeName == "Frame")
                {
                    Frame frame = objScript as Frame;
                    if (frame != null)
                    {
                        // The panel is activated before tweening, so it is visible while it
                        // slides. The target x is Screen.width minus half sizeDelta.x. With 1920
                        // and a 400-wide panel, it moves from the parked 2130 to 1720 over 0.5 s,
                        // which with a centered pivot places its right edge on the screen edge.
                        // The empty OnComplete adds no step after the slide.
                        ModiFrame.SetActive(true);
                        ModiFrame.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrame.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                        });
                        // The view receives the selected script first and is refreshed after, the
                        // same order every branch below repeats. BackGround is switched on last,
                        // once the panel is set up.
                        CCUIFrameView objView = ModiFrame.GetComponent<CCUIFrameView>();
                        objView.SetFrame(frame);
                        objView.Refresh();
                        BackGround.SetActive(true);
                    }
                }
                // FrameA is handed over with SetFrameA rather than SetFrame. FrameTF and FrameUC
                // below likewise use their own setters, while the remaining frame types use
                // SetFrame.
                if (objScript.TypeName == "FrameA")
                {
                    FrameA framea = objScript as FrameA;
                    if (framea != null)
                    {
                        ModiFrameA.SetActive(true);
                        ModiFrameA.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameA.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                        });
                        CCUIFrameAView objView = ModiFrameA.GetComponent<CCUIFrameAView>();
                        objView.SetFrameA(framea);
                        objView.Refresh();
                        BackGround.SetActive(true);
                    }
                }
                if (objScript.TypeName == "FrameTF")
                {
                    FrameTF frametf = objScript as FrameTF;
                    if (frametf != null)
                    {
                        ModiFrameTF.SetActive(true);
                        ModiFrameTF.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameTF.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                        });
                        CCUIFrameTFView objView = ModiFrameTF.GetComponent<CCUIFrameTFView>();
                        objView.SetFrameTF(frametf);
                        objView.Refresh();
                        BackGround.SetActive(true);
                    }
                }
                if (objScript.TypeName == "FrameUC")
                {
                    FrameUC frameuc = objScript as FrameUC;
                    if (frameuc != null)
                    {
                        ModiFrameUC.SetActive(true);
                        ModiFrameUC.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameUC.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                        });
                        CCUIFrameUCView objView = ModiFrameUC.GetComponent<CCUIFrameUCView>();
                        objView.SetFrameUC(frameuc);
                        objView.Refresh();
                        BackGround.SetActive(true);
                    }
                }
                // FrameBEW, FrameTR, FrameSA, FrameCA and FrameCAS repeat the Frame pattern, each
                // with its own panel and view.
                if (objScript.TypeName == "FrameBEW")
                {
                    FrameBEW objframe = objScript as FrameBEW;
                    if (objframe != null)
                    {
                        ModiFrameBEW.SetActive(true);
                        ModiFrameBEW.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameBEW.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                        });
                        CCUIFrameBEWView objView = ModiFrameBEW.GetComponent<CCUIFrameBEWView>();
                        objView.SetFrame(objframe);
                        objView.Refresh();
                        BackGround.SetActive(true);
                    }
                }
                if (objScript.TypeName == "FrameTR")
                {
                    FrameTR objframe = objScript as FrameTR;
                    if (objframe != null)
                    {
                        ModiFrameTR.SetActive(true);
                        ModiFrameTR.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameTR.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                        });
                        CCUIFrameTRView objView = ModiFrameTR.GetComponent<CCUIFrameTRView>();
                        objView.SetFrame(objframe);
                        objView.Refresh();
                        BackGround.SetActive(true);
                    }
                }
                if (objScript.TypeName == "FrameSA")
                {
                    FrameSA objframe = objScript as FrameSA;
                    if (objframe != null)
                    {
                        ModiFrameSA.SetActive(true);
                        ModiFrameSA.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameSA.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                        });
                        CCUIFrameSAView objView = ModiFrameSA.GetComponent<CCUIFrameSAView>();
                        objView.SetFrame(objframe);
                        objView.Refresh();
                        BackGround.SetActive(true);
                    }
                }
                if (objScript.TypeName == "FrameCA")
                {
                    FrameCA objframe = objScript as FrameCA;
                    if (objframe != null)
                    {
                        ModiFrameCA.SetActive(true);
                        ModiFrameCA.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameCA.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                        });
                        CCUIFrameCAView objView = ModiFrameCA.GetComponent<CCUIFrameCAView>();
                        objView.SetFrame(objframe);
                        objView.Refresh();
                        BackGround.SetActive(true);
                    }
                }
                if (objScript.TypeName == "FrameCAS")
                {
                    FrameCAS objframe = objScript as FrameCAS;
                    if (objframe != null)
                    {
                        ModiFrameCAS.SetActive(true);
                        ModiFrameCAS.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameCAS.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                        });
                        CCUIFrameCASView objView = ModiFrameCAS.GetComponent<CCUIFrameCASView>();
                        objView.SetFrame(objframe);
                        objView.Refresh();
                        BackGround.SetActive(true);
                    }
                }
                // JoinBar and CornerBarGroup follow the same TypeName-then-cast pattern, with
                // their own views and setters.
                if (objScript.TypeName == "JoinBar")
                {
                    JoinBar joinbar = objScript as JoinBar;
                    if (joinbar != null)
                    {
                        ModiJoinBar.SetActive(true);
                        ModiJoinBar.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiJoinBar.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                        });
                        CCUIJoinBarView objView = ModiJoinBar.GetComponent<CCUIJoinBarView>();
                        objView.SetJoinBar(joinbar);
                        objView.Refresh();
                        BackGround.SetActive(true);
                    }
                }
                if (objScript.TypeName == "CornerBarGroup")
                {
                    CornerBarGroup cornerbargroup = objScript as CornerBarGroup;
                    if (cornerbargroup != null)
                    {
                        ModiCornerBarGroup.SetActive(true);
                        ModiCornerBarGroup.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiCornerBarGroup.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                        });
                        CCUICornerBarGroupView objView = ModiCornerBarGroup.GetComponent<CCUICornerBarGroupView>();
                        objView.SetCornerBarGroup(cornerbargroup);
                        objView.Refresh();
                        BackGround.SetActive(true);
                    }
                }
                // From here, kinds are chosen by cast only, without a TypeName test. By C# rules,
                // each cast succeeds for the named class and for any class derived from it, so one
                // script may open more than one of these panels.
                Bar objbar = objScript as Bar;
                if (objbar != null)
                {
                    ModiBar.SetActive(true);
                    ModiBar.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiBar.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIBarView objView = ModiBar.GetComponent<CCUIBarView>();
                    objView.SetBar(objbar);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
                Glass objglass = objScript as Glass;
                // Glass needs both hole lists non-null. A Glass with either list null opens no
                // panel, and this branch does not touch BackGround.
                if (objglass != null && objglass.CircleHoleList != null && objglass.RectHoleList != null)
                {
                    ModiGlass.SetActive(true);
                    ModiGlass.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiGlass.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIGlassView objView = ModiGlass.GetComponent<CCUIGlassView>();
                    objView.SetGlass(objglass);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
                Leaf objleaf = objScript as Leaf;
                if (objleaf != null)
                {
                    ModiLeaf.SetActive(true);
                    ModiLeaf.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUILeafView objView = ModiLeaf.GetComponent<CCUILeafView>();
                    objView.SetLeaf(objleaf);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
                var objSecurityFrame = objScript as SecurityFrame;
                if (objSecurityFrame != null)
                {
                    ModiSecurityFrame.SetActive(true);
                    ModiSecurityFrame.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiSecurityFrame.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUISecurityFrameView objView = ModiSecurityFrame.GetComponent<CCUISecurityFrameView>();
                    objView.SetSecurityFrame(objSecurityFrame);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
                // LeafInLeaf is tested separately from Leaf. If a LeafInLeaf script also casts to
                // Leaf, both ModiLeaf and ModiLeafInLeaf are activated and slide in.
                LeafInLeaf objleafInleaf = objScript as LeafInLeaf;
                if (objleafInleaf != null)
                {
                    ModiLeafInLeaf.SetActive(true);
                    ModiLeafInLeaf.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiLeafInLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUILeafInLeafView objView = ModiLeafInLeaf.GetComponent<CCUILeafInLeafView>();
                    objView.SetLeaf(objleafInleaf);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
                DoubleLeaf objdoubleLeaf = objScript as DoubleLeaf;
                if (objdoubleLeaf != null)
                {
                    ModiDoubleLeaf.SetActive(true);
                    ModiDoubleLeaf.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiDoubleLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIDoubleLeafView objView = ModiDoubleLeaf.GetComponent<CCUIDoubleLeafView>();
                    objView.SetDoubleLeaf(objdoubleLeaf);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
                // The cast is to BaseSash, so every class derived from it shares the single
                // ModiSash panel and its CCUIBaseSashView.
                BaseSash objsash = objScript as BaseSash;
                if (objsash != null)
                {
                    ModiSash.SetActive(true);
                    ModiSash.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiSash.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIBaseSashView objView = ModiSash.GetComponent<CCUIBaseSashView>();
                    objView.SetSash(objsash);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
                FoldLeaf objfoldLeaf = objScript as FoldLeaf;
                if (objfoldLeaf != null)
                {
                    ModiFoldLeaf.SetActive(true);
                    ModiFoldLeaf.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFoldLeaf.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIFoldLeafView objView = ModiFoldLeaf.GetComponent<CCUIFoldLeafView>();
                    objView.SetFoldLeaf(objfoldLeaf);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
                // Requires ModiWall to be assigned, matching Awake's null check. Without that
                // panel, a Wall selection shows nothing from this branch.
                Wall objwall = objScript as Wall;
                if (objwall != null && ModiWall != null)
                {
                    ModiWall.SetActive(true);
                    ModiWall.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiWall.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIWallView objView = ModiWall.GetComponent<CCUIWallView>();
                    objView.SetWall(objwall);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Shows panels for a clicked dimension label, named by _name. The current selection is taken
    /// as the label, and its grandparent (parent.parent) is compared with the AttachObject of label
    /// and bar infos held by frame scripts. The three blocks test disjoint sets of names, so at
    /// most one runs per call. Any other _name does nothing beyond the null check on the selection.
    /// </summary>
    public void OnModificationClick(string _name)
    {
        GameObject selectobj = VirtualCCHelper.CurrentGameObject;
        if (selectobj == null)
        {
            return;
        }
        // Frame outline labels. _name only selects this block. The matching itself compares
        // parentobj against each frame type's own label AttachObjects, whichever label was
        // clicked.
        if (_name == "FrameHDownValue" || _name == "FrameVRightValue" || _name == "FrameHUpValue" || _name == "FrameVLeftValue")
        {
            // The grandparent is the object compared with each label's AttachObject.
            GameObject parentobj = VirtualCCHelper.CurrentGameObject.transform.parent.parent.gameObject;
            if (parentobj == null)
            {
                return;
            }
            CCBase objScript = null;
            bool isfind = false;
            // Scans every registered script in dictionary order and stops after the first entry
            // that owns parentobj. Frame, FrameTR, FrameSA, FrameCA, FrameCAS and FrameUC compare
            // their hDown and vRight labels. FrameA compares hUp and vRight. FrameTF adds hUpW1,
            // and FrameBEW compares all four. Scripts of other types are passed over.
            foreach (KeyValuePair<GameObject, CCBase> entry in VirtualCCHelper.ObjectScript)
            {
                if (entry.Value.TypeName == "Frame")
                {
                    Frame frame = entry.Value as Frame;
                    if (frame != null)
                    {
                        if (frame.hDownInfoLabel.AttachObject == parentobj
                            || frame.vRightInfoLabel.AttachObject == parentobj
                            )
                        {
                            objScript = entry.Value;
                            isfind = true;
                        }
                    }
                }
                if (entry.Value.TypeName == "FrameA")
                {
                    FrameA frame = entry.Value as FrameA;
                    if (frame != null)
                    {
                        if (frame.hUpInfoLabel.AttachObject == parentobj
                            || frame.vRightInfoLabel.AttachObject == parentobj
                            )
                        {
                            objScript = entry.Value;
                            isfind = true;
                        }
                    }
                }
                if (entry.Value.TypeName == "FrameTF")
                {
                    FrameTF frame = entry.Value as FrameTF;
                    if (frame != null)
                    {
                        // FrameTF is the only type in this scan that also compares hUpW1InfoLabel.
                        if (frame.hUpInfoLabel.AttachObject == parentobj
                            || frame.hUpW1InfoLabel.AttachObject == parentobj
                            || frame.vRightInfoLabel.AttachObject == parentobj
                            )
                        {
                            objScript = entry.Value;
                            isfind = true;
                        }
                    }
                }
                if (entry.Value.TypeName == "FrameBEW")
                {
                    FrameBEW frame = entry.Value as FrameBEW;
                    if (frame != null)
                    {
                        // FrameBEW is the only type here that compares all four outline labels,
                        // including vLeftInfoLabel.
                        if (frame.hDownInfoLabel.AttachObject == parentobj
                            || frame.hUpInfoLabel.AttachObject == parentobj
                            || frame.vLeftInfoLabel.AttachObject == parentobj
                            || frame.vRightInfoLabel.AttachObject == parentobj
                            )
                        {
                            objScript = entry.Value;
                            isfind = true;
                        }
                    }
                }
                if (entry.Value.TypeName == "FrameTR")
                {
                    FrameTR frame = entry.Value as FrameTR;
                    if (frame != null)
                    {
                        if (frame.hDownInfoLabel.AttachObject == parentobj
                            || frame.vRightInfoLabel.AttachObject == parentobj
                            )
                        {
                            objScript = entry.Value;
                            isfind = true;
                        }
                    }
                }
                if (entry.Value.TypeName == "FrameSA")
                {
                    FrameSA frame = entry.Value as FrameSA;
                    if (frame != null)
                    {
                        if (frame.hDownInfoLabel.AttachObject == parentobj
                            || frame.vRightInfoLabel.AttachObject == parentobj
                            )
                        {
                            objScript = entry.Value;
                            isfind = true;
                        }
                    }
                }
                if (entry.Value.TypeName == "FrameCA")
                {
                    FrameCA frame = entry.Value as FrameCA;
                    if (frame != null)
                    {
                        if (frame.hDownInfoLabel.AttachObject == parentobj
                            || frame.vRightInfoLabel.AttachObject == parentobj
                            )
                        {
                            objScript = entry.Value;
                            isfind = true;
                        }
                    }
                }
                if (entry.Value.TypeName == "FrameCAS")
                {
                    FrameCAS frame = entry.Value as FrameCAS;
                    if (frame != null)
                    {
                        if (frame.hDownInfoLabel.AttachObject == parentobj
                            || frame.vRightInfoLabel.AttachObject == parentobj
                            )
                        {
                            objScript = entry.Value;
                            isfind = true;
                        }
                    }
                }
                if (entry.Value.TypeName == "FrameUC")
                {
                    FrameUC frame = entry.Value as FrameUC;
                    if (frame != null)
                    {
                        if (frame.hDownInfoLabel.AttachObject == parentobj
                            || frame.vRightInfoLabel.AttachObject == parentobj
                            )
                        {
                            objScript = entry.Value;
                            isfind = true;
                        }
                    }
                }
                // A match in any TypeName block sets isfind, so the scan ends after the matching
                // entry and objScript keeps that first owner.
                if (isfind)
                {
                    break;
                }
            }
            // No owner was found: the method logs and returns without opening a panel or showing
            // BackGround.
            if (objScript == null)
            {
                Debug.Log("CCModificationMgrView  GetBaseFrame Error!");
                return;
            }
            // Frame, FrameBEW, FrameTR, FrameSA, FrameCA and FrameCAS open their ancillary panels.
            // FrameTF, FrameA and FrameUC open the same main panels the parameterless overload
            // uses. The chain is else-if, so exactly one branch can run for the found script.
            if (objScript.TypeName == "Frame")
            {
                Frame frame = objScript as Frame;
                if (frame != null)
                {
                    ModiFrameAncillary.SetActive(true);
                    ModiFrameAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIFrameAncillaryView objView = ModiFrameAncillary.GetComponent<CCUIFrameAncillaryView>();
                    objView.SetFrame(frame);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
            }
            else if (objScript.TypeName == "FrameBEW")
            {
                FrameBEW frame = objScript as FrameBEW;
                if (frame != null)
                {
                    ModiFrameBEWAncillary.SetActive(true);
                    ModiFrameBEWAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameBEWAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIFrameBEWAncillaryView objView = ModiFrameBEWAncillary.GetComponent<CCUIFrameBEWAncillaryView>();
                    objView.SetFrame(frame);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
            }
            else if (objScript.TypeName == "FrameTR")
            {
                FrameTR frame = objScript as FrameTR;
                if (frame != null)
                {
                    ModiFrameTRAncillary.SetActive(true);
                    ModiFrameTRAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameTRAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIFrameTRAncillaryView objView = ModiFrameTRAncillary.GetComponent<CCUIFrameTRAncillaryView>();
                    objView.SetFrame(frame);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
            }
            else if (objScript.TypeName == "FrameSA")
            {
                FrameSA frame = objScript as FrameSA;
                if (frame != null)
                {
                    ModiFrameSAAncillary.SetActive(true);
                    ModiFrameSAAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameSAAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIFrameSAAncillaryView objView = ModiFrameSAAncillary.GetComponent<CCUIFrameSAAncillaryView>();
                    objView.SetFrame(frame);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
            }
            else if (objScript.TypeName == "FrameCA")
            {
                FrameCA frame = objScript as FrameCA;
                if (frame != null)
                {
                    ModiFrameCAAncillary.SetActive(true);
                    ModiFrameCAAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameCAAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIFrameCAAncillaryView objView = ModiFrameCAAncillary.GetComponent<CCUIFrameCAAncillaryView>();
                    objView.SetFrame(frame);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
            }
            else if (objScript.TypeName == "FrameCAS")
            {
                FrameCAS frame = objScript as FrameCAS;
                if (frame != null)
                {
                    ModiFrameCASAncillary.SetActive(true);
                    ModiFrameCASAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameCASAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIFrameCASAncillaryView objView = ModiFrameCASAncillary.GetComponent<CCUIFrameCASAncillaryView>();
                    objView.SetFrame(frame);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
            }
            else if (objScript.TypeName == "FrameTF")
            {
                // No ancillary panel field exists for FrameTF, so its label opens ModiFrameTF with
                // CCUIFrameTFView, exactly as a direct selection would.
                FrameTF frame = objScript as FrameTF;
                if (frame != null)
                {
                    ModiFrameTF.SetActive(true);
                    ModiFrameTF.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameTF.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIFrameTFView objView = ModiFrameTF.GetComponent<CCUIFrameTFView>();
                    objView.SetFrameTF(frame);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
            }
            else if (objScript.TypeName == "FrameA")
            {
                // FrameA likewise reuses its main panel and SetFrameA.
                FrameA frame = objScript as FrameA;
                if (frame != null)
                {
                    ModiFrameA.SetActive(true);
                    ModiFrameA.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameA.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIFrameAView objView = ModiFrameA.GetComponent<CCUIFrameAView>();
                    objView.SetFrameA(frame);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
            }
            else if (objScript.TypeName == "FrameUC")
            {
                // FrameUC likewise reuses its main panel and SetFrameUC.
                FrameUC frame = objScript as FrameUC;
                if (frame != null)
                {
                    ModiFrameUC.SetActive(true);
                    ModiFrameUC.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameUC.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIFrameUCView objView = ModiFrameUC.GetComponent<CCUIFrameUCView>();
                    objView.SetFrameUC(frame);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
            }
        }

        // Bar dimension labels, including "ArcHUpValue". Here the owner is found through each
        // frame's bar info lists rather than its outline labels.
        if (_name == "VLeftValue" || _name == "VRightValue" || _name == "HUpValue" || _name == "HDownValue" || _name == "ArcHUpValue")
        {
            // Same grandparent step as the outline block. The resulting object must also carry the
            // BarAncillaryData read below.
            GameObject parentobj = VirtualCCHelper.CurrentGameObject.transform.parent.parent.gameObject;
            if (parentobj == null)
            {
                return;
            }


            CCBase objScript = null;
            bool isfind = false;
            // Every script that casts to Frame is searched, with no TypeName test, and
            // VBarInfoList is scanned before HBarInfoList. The inner break leaves only its for
            // loop, so the HBar loop still runs for the same frame and can only set the same entry
            // again. The isfind check then ends the outer scan at that frame.
            foreach (KeyValuePair<GameObject, CCBase> entry in VirtualCCHelper.ObjectScript)
            {
                Frame frame = entry.Value as Frame;
                if (frame != null)
                {
                    for (int i = 0; i < frame.VBarInfoList.Count; i++)
                    {
                        if (frame.VBarInfoList[i].AttachObject == parentobj)
                        {
                            objScript = entry.Value;
                            isfind = true;
                            break;
                        }
                    }
                    for (int i = 0; i < frame.HBarInfoList.Count; i++)
                    {
                        if (frame.HBarInfoList[i].AttachObject == parentobj)
                        {
                            objScript = entry.Value;
                            isfind = true;
                            break;
                        }
                    }
                }
                if (isfind)
                {
                    break;
                }
            }
            // No frame owns this bar: the method logs the same message as the outline block and
            // returns.
            if (objScript == null)
            {
                Debug.Log("CCModificationMgrView  GetBaseFrame Error!");
                return;
            }
            // parentobj must carry a BarAncillaryData. Its LeftBar, RightBar, TopBar and DownBar
            // are passed to a new BarAncillaryGroup in that order, so each call builds a fresh
            // group rather than reusing one.
            var ancillaryData = parentobj.GetComponent<BarAncillaryData>();
            BarAncillaryGroup _ancillaryBarCfg = new BarAncillaryGroup(ancillaryData.LeftBar, ancillaryData.RightBar, ancillaryData.TopBar, ancillaryData.DownBar);
            ModiBarAncillary.SetActive(true);
            ModiBarAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiBarAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
            });
            var view = ModiBarAncillary.GetComponent<CCUIBarAncillaryView>();
            // The view receives both the bar group and the owning frame script found above, then
            // is refreshed before BackGround is shown.
            view.SetBarGroup(_ancillaryBarCfg, objScript);
            view.Refresh();
            BackGround.SetActive(true);

        }
        // Top-height label. Only FrameTR and FrameCA are checked for vTopHeightInfoLabel, so only
        // they can be found here.
        if (_name == "FrameTopHeightValue")
        {
            GameObject parentobj = VirtualCCHelper.CurrentGameObject.transform.parent.parent.gameObject;
            if (parentobj == null)
            {
                return;
            }
            CCBase objScript = null;
            // Unlike the two scans above, this loop has no isfind flag. Each break sits directly
            // in the foreach and ends the scan at the first match.
            foreach (KeyValuePair<GameObject, CCBase> entry in VirtualCCHelper.ObjectScript)
            {
                if (entry.Value.TypeName == "FrameTR")
                {
                    FrameTR frame = entry.Value as FrameTR;
                    if (frame != null)
                    {
                        if (frame.vTopHeightInfoLabel.AttachObject == parentobj)
                        {
                            objScript = entry.Value;
                            break;
                        }
                    }
                }
                if (entry.Value.TypeName == "FrameCA")
                {
                    FrameCA frame = entry.Value as FrameCA;
                    if (frame != null)
                    {
                        if (frame.vTopHeightInfoLabel.AttachObject == parentobj)
                        {
                            objScript = entry.Value;
                            break;
                        }
                    }
                }
            }
            // Logs the same message as the other two blocks and returns without opening a panel.
            if (objScript == null)
            {
                Debug.Log("CCModificationMgrView  GetBaseFrame Error!");
                return;
            }
            // Opens the same ancillary panels that the outline labels of these two types use.
            if (objScript.TypeName == "FrameTR")
            {
                FrameTR frame = objScript as FrameTR;
                if (frame != null)
                {
                    ModiFrameTRAncillary.SetActive(true);
                    ModiFrameTRAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameTRAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIFrameTRAncillaryView objView = ModiFrameTRAncillary.GetComponent<CCUIFrameTRAncillaryView>();
                    objView.SetFrame(frame);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
            }
            else if (objScript.TypeName == "FrameCA")
            {
                FrameCA frame = objScript as FrameCA;
                if (frame != null)
                {
                    ModiFrameCAAncillary.SetActive(true);
                    ModiFrameCAAncillary.GetComponent<RectTransform>().DOMoveX(Screen.width - ModiFrameCAAncillary.GetComponent<RectTransform>().sizeDelta.x * 0.5f, 0.5f).OnComplete(() => {
                    });
                    CCUIFrameCAAncillaryView objView = ModiFrameCAAncillary.GetComponent<CCUIFrameCAAncillaryView>();
                    objView.SetFrame(frame);
                    objView.Refresh();
                    BackGround.SetActive(true);
                }
            }
        }
    }
}
