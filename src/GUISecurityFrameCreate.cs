/*
 * Dialog that picks a bar orientation and a security frame count, then reports both through
 * OnSecurityFrameDetermined. DoArrow switches the orientation and highlights the chosen image.
 * Both buttons close the dialog, fading its CanvasGroup if one is present or hiding it at once
 * otherwise, and hide BackGround, which OnEnable shows again.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;

public class GUISecurityFrameCreate : MonoBehaviour
{
    public GameObject BackGround;

    public event Action<LineBarType, int> OnSecurityFrameDetermined;

    public InputField securityFrameCount;

    public Image HImage;

    public Image VImage;

    private LineBarType barArrowType = LineBarType.Horizental;

    private Color selected = new Color(1, 1, 0, 1);

    private Color unSelected = new Color(1, 1, 1, 1);

    private void Awake()
    {
        HImage.color = selected;
        VImage.color = unSelected;
    }

    /// <summary>
    /// A value of 0 selects horizontal and any other value selects vertical. The chosen image turns
    /// yellow and the other turns white.
    /// </summary>
    public void DoArrow(int value)
    {
        if (value == 0)
        {
            barArrowType = LineBarType.Horizental;
            HImage.color = selected;
            VImage.color = unSelected;
        }
        else
        {
            barArrowType = LineBarType.Vertical;
            HImage.color = unSelected;
            VImage.color = selected;
        }
    }

    public void OnButtonCancel()
    {
        // Without a CanvasGroup there is nothing to fade, so both objects are hidden immediately.
        CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.DOFade(0, 0.5f)
               .OnComplete(() =>
               {
                   BackGround.SetActive(false);
                   gameObject.SetActive(false);
               });
        }
        else
        {
            BackGround.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    public void OnButtonOk()
    {
        if (OnSecurityFrameDetermined != null)
        {
            // int.Parse throws on empty or non-integer text, which stops the method before the
            // dialog closes.
            OnSecurityFrameDetermined(barArrowType, int.Parse(securityFrameCount.text));
        }

        CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.DOFade(0, 0.5f)
               .OnComplete(() =>
               {
                   BackGround.SetActive(false);
                   gameObject.SetActive(false);
               });
        }
        else
        {
            BackGround.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        BackGround.SetActive(true);
    }
}
