/*
 * Runs a confirm dialog. Awake wires the Ok and Cancel buttons, and each one raises
 * OnIdentifyConfirm with true or false, clears the label, then hides the dialog. When a
 * CanvasGroup is present the dialog fades out over half a second first; otherwise it is
 * deactivated at once. Callers set the text through UpdateLabel and subscribe to the event.
 */
using System;
using DG.Tweening;
using UnityEngine;
/// <summary>
/// 设计方案提交的时候确认窗口
/// </summary>
public class IdentifyConfirmManager : MonoBehaviour
{
    public UnityEngine.UI.Button button_Ok;
    public UnityEngine.UI.Button button_Cancel;
    public UnityEngine.UI.Text infoLabel;

    /// <summary>
    /// Raised before the label is cleared and before hiding starts, so handlers run while the
    /// dialog is still active.
    /// </summary>
    public event Action<bool> OnIdentifyConfirm;

    private void Awake()
    {
        try
        {
            // Each button is wired only if it is assigned, so either one may be left empty.
            if (button_Ok != null)
            {
                button_Ok.onClick.AddListener(() =>
                {
                    OnButtonOk();
                });
            }
            if (button_Cancel != null)
            {
                button_Cancel.onClick.AddListener(() =>
                {
                    OnButtonCancel();
                });
            }
        }
        catch (Exception ex)
        {
           Debug  .LogError("Awake Error:" + ex);
        }
    }

    /// <summary>
    /// 更新标题
    /// </summary>
    /// <param name="_info"></param>
    public void UpdateLabel(string _info)
    {
        infoLabel.text = _info;
    }
    
    void OnButtonCancel()
    {

        if (OnIdentifyConfirm != null)
        {
            OnIdentifyConfirm(false);
        }
        infoLabel.text = string.Empty;

        CanvasGroup _cgroup = this.gameObject.GetComponent<CanvasGroup>();
        if (_cgroup != null)
        {
            // Blocks clicks during the fade. Interactable is restored just before deactivation,
            // but alpha stays at 0, so showing the dialog again needs alpha set back.
            _cgroup.interactable = false;
            _cgroup.DOFade(0, 0.5f).OnComplete(() =>
            {
                _cgroup.interactable = true;
                this.gameObject.SetActive(false);
            });
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    void OnButtonOk()
    {
        if (OnIdentifyConfirm != null)
        {
            OnIdentifyConfirm(true);
        }

        infoLabel.text = string.Empty;

        CanvasGroup _cgroup = this.gameObject.GetComponent<CanvasGroup>();
        if (_cgroup != null)
        {
            _cgroup.interactable = false;
            _cgroup.DOFade(0, 0.5f).OnComplete(() =>
            {
                _cgroup.interactable = true;
                this.gameObject.SetActive(false);
            });
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
