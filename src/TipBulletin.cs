/*
 * A notice popup. Awake finds the close button and content text by fixed paths under
 * BulletinPanel, and the close button hides this GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公告提示框
/// </summary>
public class TipBulletin : MonoBehaviour
{
    /* 关闭 按钮 */
    [HideInInspector] public Button CloseBtn { get; set; }
    /* 内容 文本 */
    [HideInInspector] public Text Content { get; set; }

    private void Awake()
    {
        // These paths must match the prefab hierarchy, or GetComponent is called on a missing
        // child.
        CloseBtn = transform.Find("BulletinPanel/CloseBtn").GetComponent<Button>();
        Content = transform.Find("BulletinPanel/ContentScrollView/Viewport/Content").GetComponent<Text>();

        /* 绑定关闭按钮 */
        CloseBtn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
    }
    void Start()
    {

    }
    void Update()
    {

    }
}
