/*
 * Runs the slide-in panel that edits the HGT and VGT counts of an AnyGlass target. Init hooks the
 * buttons and hides the panel, and SetAnyGlass followed by Refresh fills the inputs from the
 * target. Submit sends a parameter with the previous and new counts and the target ID through
 * ClickSignal. Submit and Cancel then slide the panel off-screen and deactivate it with the
 * background. The _closing flag, reset in OnEnable, keeps a second submit from firing while the
 * panel is leaving.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CCSHUIAnyGlassView : strange.extensions.mediation.impl.View
{
    public GameObject BackGround;

    public Button SubmitButton;

    public Button CancelButton;

    public InputField HGT;

    public InputField VGT;
    
    public Button ClearButton;
    
    public AnyGlass glass;

    private SHCommandType type = SHCommandType.Update_AnyGlass;
    private bool _closing;
    private void OnEnable()
    {
        _closing = false;
    }
    
    public UIAnyGlassParameter uiAnyGlassParameter = new UIAnyGlassParameter();
    
    public strange.extensions.signal.impl.Signal<UIAnyGlassParameter> ClickSignal = new strange.extensions.signal.impl.Signal<UIAnyGlassParameter>();

    /// <summary>
    /// Each submit dispatches a new parameter, holding the glass's counts before and after. Non-numeric
    /// or empty text makes int.Parse throw before the dispatch, leaving the panel in place.
    /// </summary>
    public void OnSubmitButtonClick()
    {
        // A click during the slide-out returns here, which stops a second Update_AnyGlass
        // dispatch.
        if (_closing)
            return;
        uiAnyGlassParameter = new UIAnyGlassParameter();
        uiAnyGlassParameter.cmdType = type;
        uiAnyGlassParameter.AnyGlass = glass;
        uiAnyGlassParameter.PreHGT = glass.HGT;
        uiAnyGlassParameter.PreVGT = glass.VGT;
        uiAnyGlassParameter.HGT = int.Parse(HGT.text);
        uiAnyGlassParameter.VGT = int.Parse(VGT.text);

        // The flag is set after parsing, so bad input leaves the panel able to accept a corrected
        // submit.
        _closing = true;
        uiAnyGlassParameter.TargetID = VirtualSunHouseHelper.GetTargetID(glass);
        ClickSignal.Dispatch(uiAnyGlassParameter);
        
        // The panel moves to Screen.width + sizeDelta.x / 2 + 10. With 1280 and 300 that is 1280 +
        // 150 + 10 = 1440, then it is deactivated.
        GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(delegate
        {
            BackGround.SetActive(false);
            gameObject.SetActive(false);
        });
    }

    public void OnClearButtonClick()
    {
        // "0" always parses, so clearing and then submitting sends zero counts.
        HGT.text = "0";
        VGT.text = "0";
    }

    public void OnCancelButtonClick()
    {
        // Cancelling dispatches nothing; it only marks the panel as closing and slides it away.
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
            // A near-instant move, then deactivation. The background is not touched here.
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.01f).OnComplete(delegate
            {
                gameObject.SetActive(false);
            });
        }
    }
    
    /// <param name="glass"></param>
    public void SetAnyGlass(AnyGlass glass)
    {
        this.glass = glass;
        uiAnyGlassParameter.AnyGlass = glass;
    }
    
    public void Refresh()
    {
        // With no target the fields keep their previous text.
        if (glass == null)
        {
            return;
        }

        HGT.text = glass.HGT.ToString();
        VGT.text = glass.VGT.ToString();
    }
}
