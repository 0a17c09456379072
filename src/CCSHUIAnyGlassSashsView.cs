/*
 * Runs the slide-in panel that edits the HGT and VGT counts of an AnyGlassSashs target. Init wires
 * the buttons and parks the panel off-screen, and SetAnyGlassSashs followed by Refresh loads a
 * target's counts into the fields. Submit dispatches the old and new counts with the target ID on
 * ClickSignal. Submit and Cancel both slide the panel out, then hide it and the shared background.
 * The _closing flag, cleared on each enable, blocks repeat submits while the panel is leaving.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

public class CCSHUIAnyGlassSashsView : strange.extensions.mediation.impl.View
{
    public GameObject BackGround;

    public Button SubmitButton;

    public Button CancelButton;

    public InputField HGT;

    public InputField VGT;
    
    public Button ClearButton;
    
    public AnyGlassSashs glass;

    private SHCommandType type = SHCommandType.Update_AnyGlassSashs;
    private bool _closing;
    private void OnEnable()
    {
        _closing = false;
    }

    public UIAnyGlassSashsParameter uiAnyGlassSashsParameter = new UIAnyGlassSashsParameter();

    public Signal<UIAnyGlassSashsParameter> ClickSignal = new Signal<UIAnyGlassSashsParameter>();

    /// <summary>
    /// Each submit dispatches a new parameter, holding the counts before and after, so a listener that
    /// keeps it sees no later edits. int.Parse throws on empty or non-numeric text, and the panel then
    /// stays open.
    /// </summary>
    public void OnSubmitButtonClick()
    {
        // Ignores clicks that arrive during the 0.5 s slide-out, so each opening dispatches at
        // most one update.
        if (_closing)
            return;
        uiAnyGlassSashsParameter = new UIAnyGlassSashsParameter();
        uiAnyGlassSashsParameter.cmdType = type;
        uiAnyGlassSashsParameter.AnyGlassSashs = glass;
        uiAnyGlassSashsParameter.PreHGT = glass.HGT;
        uiAnyGlassSashsParameter.PreVGT = glass.VGT;
        uiAnyGlassSashsParameter.HGT = int.Parse(HGT.text);
        uiAnyGlassSashsParameter.VGT = int.Parse(VGT.text);

        // The flag is raised only after both parses succeed, so a parse failure still allows a
        // retry.
        _closing = true;
        uiAnyGlassSashsParameter.TargetID = VirtualSunHouseHelper.GetTargetID(glass);
        ClickSignal.Dispatch(uiAnyGlassSashsParameter);
        
        // The target X is the right screen edge plus half the panel width plus 10. For example, a
        // width of 1920 and a sizeDelta.x of 400 give 1920 + 200 + 10 = 2130.
        GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(delegate
        {
            BackGround.SetActive(false);
            gameObject.SetActive(false);
        });
    }

    public void OnClearButtonClick()
    {
        // Zero parses cleanly, so clearing and then submitting sends counts of 0 instead of
        // throwing.
        HGT.text = "0";
        VGT.text = "0";
    }

    public void OnCancelButtonClick()
    {
        // The flag is raised without a dispatch, so a submit clicked during the slide-out does
        // nothing.
        _closing = true;
        GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(delegate
        {
            BackGround.SetActive(false);
            gameObject.SetActive(false);
        });
    }

    internal void Init()
    {
        Debug.Log("AnyGlass UI View Init");
        {
            BackGround = VirtualSunHouseHelper.BackgroundPanel;
            SubmitButton.onClick.AddListener(OnSubmitButtonClick);
            ClearButton.onClick.AddListener(OnClearButtonClick);
            CancelButton.onClick.AddListener(OnCancelButtonClick);
            // The 0.01 s move hides the panel almost at once and leaves BackGround alone; only
            // submit or cancel turn the background off.
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.01f).OnComplete(delegate
            {
                gameObject.SetActive(false);
            });
        }
    }
    
    /// <param name="glass"></param>
    public void SetAnyGlassSashs(AnyGlassSashs glass)
    {
        this.glass = glass;
        // Submit builds a fresh parameter, so this assignment only reaches code that reads
        // uiAnyGlassSashsParameter before a submit.
        uiAnyGlassSashsParameter.AnyGlassSashs = glass;
    }
    
    public void Refresh()
    {
        if (glass == null)
        {
            return;
        }

        HGT.text = glass.HGT.ToString();
        VGT.text = glass.VGT.ToString();
    }
}
