/*
 * A customer-contact popup. Start finds its child texts and buttons by path and fills the QQ and
 * phone texts from SunHouseHelper.GetCloudConfig using the keys qq and phone. It wires the close
 * button to hide the popup and the website button to open the URL shown in its own label. Because
 * lookup happens in Start, the properties stay null until this component's first frame.
 */
using System;
using Assets.Comm.Scripts;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 客服联系提示框
/// </summary>
public class TipServiceContact : MonoBehaviour
{
    /* QQ 文本 */
    [HideInInspector] public Text QQText { get; set; }
    /* 联系电话 文本 */
    [HideInInspector] public Text PhoneText { get; set; }
    /* 关闭 按钮 */
    [HideInInspector] public Button CloseBtn { get; set; }
    /* 官网 按钮 */
    [HideInInspector] public Button WebsiteBtn { get; set; }
    /* 官网地址 文本 */
    [HideInInspector] public Text TextWebsiteUrl { get; set; }
    void Start()
    {
        QQText = transform.Find("QQText").GetComponent<Text>();
        PhoneText = transform.Find("PhoneText").GetComponent<Text>();
        CloseBtn = transform.Find("CloseBtn").GetComponent<Button>();
        WebsiteBtn = transform.Find("WebsiteBtn").GetComponent<Button>();
        TextWebsiteUrl = transform.Find("WebsiteBtn/Text").GetComponent<Text>();

        /* 赋值 qq号码 */
        QQText.text = SunHouseHelper.GetCloudConfig("qq");
        /* 赋值 联系电话 */
        PhoneText.text = SunHouseHelper.GetCloudConfig("phone");

        /* 绑定关闭按钮 */
        CloseBtn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });

        /* 绑定官网按钮 */
        WebsiteBtn.onClick.AddListener(() =>
        {
            try
            {
                // The URL comes from the label text, so changing that text changes the page that
                // opens. A NullReferenceException here is logged instead of propagating.
                Application.OpenURL(TextWebsiteUrl.text);
            }
            catch (NullReferenceException)
            {
                Debug.Log("Null website url!!");
            }
        });
    }
    void Update()
    {
    }
}
