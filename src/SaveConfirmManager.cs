/*
 * Save confirmation dialog that registers its GameObject with VirtualSunHouseHelper and reports OK
 * or Cancel, together with the current state of addToggle, through OnSaveConfirm. Each button
 * raises the event, then fades the panel out over 0.5 s when a CanvasGroup exists, or hides it at
 * once. Alpha is restored after hiding, so the same dialog can be shown again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SaveConfirmManager : MonoBehaviour
{
    public Button button_Ok;
    public Button button_Cancel;
    public Toggle addToggle;
    public event System.Action<bool, bool> OnSaveConfirm;

    // Use this for initialization
    void Awake()
    {
        try
        {
            Assets.Scripts.Comm.VirtualSunHouseHelper.SaveConfirmObject = gameObject;//归属
            if (button_Ok != null)
            {
                button_Ok.onClick.AddListener(() => this.OnButtonOk());
            }
            if (button_Cancel != null)
            {
                button_Cancel.onClick.AddListener(() => this.OnButtonCancel());
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Awake Error:" + ex);
        }
    }
    private void OnButtonCancel()
    {
        if (OnSaveConfirm != null)
        {
            // addToggle is read on cancel as well, so it must be assigned whenever a listener is
            // attached, or this call throws before the panel hides.
            OnSaveConfirm(false, addToggle.isOn);
        }
        var canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.DOFade(0f, 0.5f).OnComplete(() =>
            {
                gameObject.SetActive(false);
                canvasGroup.alpha = 1f;
            });
        }
        else
            gameObject.SetActive(false);
    }
    private void OnButtonOk()
    {
        if (OnSaveConfirm != null)
        {
            // The toggle's state is read at click time, so listeners get the value the user left
            // it at.
            OnSaveConfirm(true, addToggle.isOn);
        }
        var canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.DOFade(0f, 0.5f).OnComplete(() =>
            {
                gameObject.SetActive(false);
                canvasGroup.alpha = 1f;
            });
        }
        else
            gameObject.SetActive(false);
    }
}
