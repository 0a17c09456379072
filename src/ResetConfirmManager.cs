/*
 * Confirmation dialog that registers its GameObject with VirtualSunHouseHelper and reports the
 * user's choice through OnResetConfirm. Each button raises the event first, then fades the panel
 * out over 0.5 s when a CanvasGroup exists, or hides it at once. The panel is deactivated, not
 * destroyed, so the same dialog can be shown again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ResetConfirmManager : MonoBehaviour
{
    public Button button_Ok;
    public Button button_Cancel;
    public event System.Action<bool> OnResetConfirm;

    // Use this for initialization
    void Awake()
    {
        try
        {
            // Registration comes first, so the reference is set even if a later step throws into
            // the catch below.
            Assets.Scripts.Comm.VirtualSunHouseHelper.ResetConfirmObject = gameObject;//归属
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
        if (OnResetConfirm != null)
        {
            OnResetConfirm(false);
        }
        var canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            // Listeners run before the fade starts, so they see the dialog still active.
            canvasGroup.DOFade(0f, 0.5f).OnComplete(() =>
            {
                gameObject.SetActive(false);
                // Alpha is restored after deactivation, so the next time the dialog is activated
                // it is fully visible instead of staying at zero.
                canvasGroup.alpha = 1f;
            });
        }
        else
            gameObject.SetActive(false);
    }
    private void OnButtonOk()
    {
        if (OnResetConfirm != null)
        {
            OnResetConfirm(true);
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
