/*
 * Runs a dialog for choosing one of six arc layout commands and reporting the choice. Start hooks
 * every Button under targetTypeGroup so that a click recolours that button's child Images, then
 * resets all of them to normalColor. DoSetType stores the chosen command separately from the
 * highlight. OnEnable shows the shared backdrop from VirtualSunHouseHelper. OK raises
 * OnArcUniformTypeDetermined with the stored command, then OK and Cancel close the same way: they
 * fade the CanvasGroup out if there is one, and hide both the backdrop and the dialog.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 弧形均布玻璃生成
/// </summary>
public class SHGUIArcUniformMgr : MonoBehaviour
{
    /// <summary>
    /// Every Button under this object becomes a selectable type, and the Images that get recoloured
    /// are the direct children of each button.
    /// </summary>
    public GameObject targetTypeGroup;

    /// <summary>
    /// 当前选中的类型按钮
    /// </summary>
    private Image preImage;

    /// <summary>
    /// 当前命令
    /// </summary>
    private SHCommandType cuurrentCmd = SHCommandType.Create_AnyArcUniformFour;

    /// <summary>
    /// 背景颜色
    /// </summary>
    private Color normalColor = new Color(0, 0, 0, 1);

    /// <summary>
    /// 选中颜色
    /// </summary>
    private Color selectColor = new Color(1, 0.5f, 0.3f, 1);

    /// <summary>
    /// 遮罩板
    /// </summary>
    private GameObject backGround;

    /// <summary>
    /// Raised by OnButtonOk with the command last stored by DoSetType, or with
    /// Create_AnyArcUniformFour if DoSetType was never called.
    /// </summary>
    public event Action<SHCommandType> OnArcUniformTypeDetermined;

    void Start()
    {
        // 给所有的按钮绑定单击事件处理函数  
        foreach (Button item in targetTypeGroup.GetComponentsInChildren<Button>())
        {
            // Captured per button so that each listener passes its own button's GameObject to
            // DoBtnClick.
            GameObject target = item.gameObject;
            if (target != null)
            {
                // 监听按钮事件  
                item.onClick.AddListener(() => DoBtnClick(target));
            }
        }

        // The dialog starts with no highlight even though cuurrentCmd already holds a default, so
        // the view and the stored command can differ until a choice is made.
        ResetItemColor(targetTypeGroup);
    }

    /// <summary>
    /// 按钮事件处理函数
    /// </summary>
    /// <param name="gameObject"></param>
    void DoBtnClick(GameObject gameObject)
    {
        //更改前一个按钮颜色
        foreach (Transform item in gameObject.transform)
        {
            // Only the clicked button's direct children are checked. With two Image children, the
            // first is highlighted and then reset when the second takes over, so the last Image
            // child ends up in selectColor and is kept in preImage.
            Image tempImage = item.GetComponent<Image>();
            if (tempImage != null)
            {
                if (preImage != null)
                {
                    preImage.color = normalColor;
                }
                tempImage.color = selectColor;
                preImage = tempImage;
            }
        }
    }

    /// <summary>
    /// Maps an index to a command: 0, 1 and 2 give the first arc family with three, four and six;
    /// 3, 4 and 5 give the second family. Any other value leaves cuurrentCmd unchanged. Button
    /// colours are not touched, so the highlight and the command are set by separate calls.
    /// </summary>
    public void DoSetType(int value)
    {
        if (value == 0)
        {
            cuurrentCmd = SHCommandType.Create_AnyArcUniformThree;
        }
        else if (value == 1)
        {
            cuurrentCmd = SHCommandType.Create_AnyArcUniformFour;
        }
        else if (value == 2)
        {
            cuurrentCmd = SHCommandType.Create_AnyArcUniformSix;
        }
        else if (value == 3)
        {
            cuurrentCmd = SHCommandType.Create_AnyArcSecondUniformThree;
        }
        else if (value == 4)
        {
            cuurrentCmd = SHCommandType.Create_AnyArcSecondUniformFour;
        }
        else if (value == 5)
        {
            cuurrentCmd = SHCommandType.Create_AnyArcSecondUniformSix;
        }

    }

    /// <summary>
    /// 取消
    /// </summary>
    public void OnButtonCancel()
    {
        // With a CanvasGroup the dialog fades over 0.5 s and hides only when the fade completes;
        // without one it hides at once. backGround must already have been set by OnEnable.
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
    /// 确定
    /// </summary>
    public void OnButtonOk()
    {
        if (OnArcUniformTypeDetermined != null)
        {
            // Subscribers are notified before the fade starts, so they receive the command while
            // the dialog is still visible.
            OnArcUniformTypeDetermined(cuurrentCmd);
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
    /// 显示,显示遮罩板
    /// </summary>
    void OnEnable()
    {
        // The backdrop is fetched again on every enable and kept so that both close paths hide
        // this same object.
        backGround = VirtualSunHouseHelper.BackgroundPanel;
        backGround.SetActive(true);
    }

    /// <summary>
    /// 重置所有颜色
    /// </summary>
    /// <param name="target"></param>
    void ResetItemColor(GameObject target)
    {
        // GetComponentsInChildren resets buttons nested at any depth, whereas DoBtnClick looks
        // only at the direct children of one button.
        foreach (Button item in target.GetComponentsInChildren<Button>())
        {
            foreach (Transform transForm in item.gameObject.transform)
            {
                Image Image = transForm.GetComponent<Image>();
                if (Image != null)
                {
                    Image.color = normalColor;
                }
            }

        }
    }

}
