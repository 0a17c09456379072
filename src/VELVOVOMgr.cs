/*
 * Chooses the start-screen branding: Awake shows the logo with the default background, and Start
 * swaps to the customer background and hides the logo only when the saved server IP is set and the
 * saved server name matches one specific value.
 */
using UnityEngine;
using UnityEngine.UI;

public class VELVOVOMgr : MonoBehaviour
{
    public Image background;
    /// <summary>
    /// 新的测试背景图
    /// </summary>
    public Sprite bgZALVOVAN;
    /// <summary>
    /// 客户背景图
    /// </summary>
    public Sprite bgVELVOVO;
    public GameObject logoGameObject;
    private void Awake()
    {
        logoGameObject.SetActive(true);
        background.sprite = bgZALVOVAN;
    }

    private void Start()
    {
        string serverIP = PlayerPrefs.GetString("ServerIP", string.Empty);
        string serverName = PlayerPrefs.GetString("ServerName", string.Empty);
        if (serverIP.Length > 0 && serverName.Length > 0 && serverName== "Wincc_shanxipeltaliomuqiang")
        {
            logoGameObject.SetActive(false);
            background.sprite = bgVELVOVO;
        }
    }

    void Update()
    {

    }
}
