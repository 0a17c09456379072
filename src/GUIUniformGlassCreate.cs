/*
 * Dialog that picks a bar orientation and a count for uniform glass, then reports both through
 * OnGlassDetermined. The count comes from a dropdown whose index is offset by two. Orientation and
 * highlighting work through DoArrow. Both buttons fade out through a CanvasGroup when present or
 * hide at once otherwise, and OnEnable shows BackGround again.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;

public class GUIUniformGlassCreate : MonoBehaviour
{
    public GameObject BackGround;

    public event Action<LineBarType,int> OnGlassDetermined;

    public Dropdown uniformCountDropDown;

    public Image HImage;

    public Image VImage;

    private LineBarType barArrowType = LineBarType.Horizental;

    /// <summary>
    /// Starts at 2, the value for dropdown index 0, and stays 2 until the dropdown changes.
    /// </summary>
    private int uniformCount = 2;

    private Color selected = new Color(1, 1, 0, 1);

    private Color unSelected = new Color(1, 1, 1, 1);

    private void Awake()
    {
        HImage.color = selected;
        VImage.color = unSelected;

        // With no dropdown assigned, no listener is added and OnButtonOk always reports a count of
        // 2.
        if(uniformCountDropDown != null)
        {
            uniformCountDropDown.onValueChanged.AddListener(DoUniformCount);
        }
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
        if (OnGlassDetermined != null)
        {
            // The count is the last value stored by DoUniformCount, not read from the dropdown at
            // this moment.
            OnGlassDetermined(barArrowType, uniformCount);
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

    private void DoUniformCount(int value)
    {
        // Index 0 gives 2 and index 3 gives 5. The dropdown's option texts are not read.
        uniformCount = 2 + value;
    }
}
