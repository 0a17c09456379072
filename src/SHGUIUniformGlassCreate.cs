/*
 * Collects a direction and a count for laying out glass evenly and reports them. Awake highlights
 * the horizontal image to match the default direction and hooks the dropdown, whose index is
 * turned into the count. DoArrow switches the direction and swaps the two highlights. OnEnable
 * shows the shared backdrop. OK raises OnGlassDetermined with the stored pair, and then the dialog
 * fades out or hides at once.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 均布玻璃生成
/// </summary>
public class SHGUIUniformGlassCreate : MonoBehaviour
{
    /// <summary>
    /// Receives the direction and count held when OK is pressed; they are Horizental and 2 until
    /// the user changes them.
    /// </summary>
    public event Action<LineBarType, int> OnGlassDetermined;

    /// <summary>
    /// 均布方向
    /// </summary>
    private LineBarType barArrowType = LineBarType.Horizental;

    /// <summary>
    /// 均布数量
    /// </summary>
    private int uniformCount = 2;

    /// <summary>
    /// 遮罩板
    /// </summary>
    private GameObject backGround;

    /// <summary>
    /// 方向按键
    /// </summary>
    public Image HImage, VImage;

    /// <summary>
    /// 均布数量控件
    /// </summary>
    public Dropdown uniformCountDropDown;

    private Color selected = new Color(1, 1, 0, 1);

    private Color unSelected = new Color(1, 1, 1, 1);


    /// <summary>
    /// 界面初始化，设置均布数量监听响应
    /// </summary>
    void Awake()
    {
        //初始化默认均布方向
        HImage.color = selected;
        // The colours set here match barArrowType's initial Horizental value, so the view and the
        // state agree before any click.
        VImage.color = unSelected;

        //监听均布数量
        if (uniformCountDropDown != null)
        {
            // Without a dropdown, uniformCount stays at 2 for the life of the dialog.
            uniformCountDropDown.onValueChanged.AddListener(DoUniformCount);
        }
    }

    /// <summary>
    /// 设置均布方向
    /// </summary>
    /// <param name="value"></param>
    public void DoArrow(int value)
    {
        // Only 0 selects horizontal; any other value, negatives included, selects vertical.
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

    /// <summary>
    /// Closes without raising OnGlassDetermined. With a CanvasGroup the hide waits for the 0.5 s
    /// fade, and backGround must have been set by OnEnable.
    /// </summary>
    public void OnButtonCancel()
    {
        CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.DOFade(0f, 0.5f).OnComplete(() =>
            {
                backGround.SetActive(false);
                gameObject.SetActive(false);
            });
        }
        else
        {
            backGround.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击界面内的确定按钮触发执行。
    /// </summary>
    public void OnButtonOk()
    {
        if (OnGlassDetermined != null)
        {
            // Raised before the fade, while the dialog is still shown.
            OnGlassDetermined(barArrowType, uniformCount);
        }

        CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.DOFade(0f, 0.5f).OnComplete(() =>
            {
                backGround.SetActive(false);
                gameObject.SetActive(false);
            });
        }
        else
        {
            backGround.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置均布数量
    /// </summary>
    /// <param name="value"></param>
    private void DoUniformCount(Int32 value)
    {
        // The dropdown index is offset by two, so index 0 gives 2 and index 3 gives 5.
        uniformCount = 2 + value;
    }

    /// <summary>
    /// 显示,显示遮罩板
    /// </summary>
    void OnEnable()
    {
        // Stored so that both close paths hide this same backdrop.
        backGround = VirtualSunHouseHelper.BackgroundPanel;
        backGround.SetActive(true);
    }
}
