/*
 * Fills one row of the order list from a GALSARENOrderInfo: customer name, phone, address, order
 * time, status text and a preview picture. It shows the resend marker for orders that are unsent
 * or failed to send. The resend click handler hands the stored order back through onResendButton.
 */
using Assets.Scripts.Comm;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// item界面上的设置项
/// </summary>
public class CCOrderListItemView : MonoBehaviour
{
    /// <summary>
    /// Order shown by this row; it is set by initItem and passed out when resend is clicked.
    /// </summary>
    private GALSARENOrderInfo _orderInfo;
    public GameObject SpriteObject;
    private Image spriteImage;

    public GameObject NameTextGameObject;
    public GameObject TelephoneTextGameObject;
    public GameObject AddressTextGameObject;
    public GameObject DateTimeTextGameObject;
    public GameObject StatusTextGameObject;
    public GameObject ReSendTextGameObject;

    public delegate void ResendButtonEventHandler(GALSARENOrderInfo orderInfo);
    public event ResendButtonEventHandler onResendButton;

    void OnEnable()
    {

    }

    void Update()
    {

    }

    void Awake()
    {

    }

    public void initItem(GALSARENOrderInfo orderInfo)
    {
        _orderInfo = orderInfo;
        if (spriteImage == null)
        {
            spriteImage = SpriteObject.GetComponent<Image>();
        }

        // Finds the category whose product list has an entry with the order's mapId and uses that
        // category's subdirectory for the picture. With no match, subDir stays empty and the
        // relative path starts with '/'.
        string subDir = string.Empty;
        foreach (var item in VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList)
        {
            foreach (var item2 in item.productList)
            {
                if (orderInfo.mapId == item2.MapID)
                {
                    subDir = item.getSubDirName();
                    // break leaves only the inner product loop; the outer loop goes on through
                    // later categories, so a later match overwrites subDir.
                    break;
                }
            }
        }
        // The picture file is named after OrderName, not after the map.
        StartCoroutine(LoadSprite(spriteImage, string.Format("{0}/{1}", subDir, orderInfo.OrderName)));
        NameTextGameObject.GetComponent<Text>().text = _orderInfo.customerOrderData.customer_name;
        TelephoneTextGameObject.GetComponent<Text>().text = _orderInfo.customerOrderData.customer_phone;
        AddressTextGameObject.GetComponent<Text>().text = _orderInfo.customerOrderData.customer_addr;
        DateTimeTextGameObject.GetComponent<Text>().text = _orderInfo.OrderTime;
        // Only SendFail and UnSend show the resend marker.
        if (orderInfo.OrderStatus == CCOrderStatus.SendFail || orderInfo.OrderStatus == CCOrderStatus.UnSend)
        {
            ReSendTextGameObject.SetActive(true);
        }
        else
        {
            ReSendTextGameObject.SetActive(false);
        }
        StatusTextGameObject.GetComponent<Text>().text = VirtualCCHelper.GetDescriptionByName<CCOrderStatus>(orderInfo.OrderStatus);
    }

    /// <summary>
    /// Public so it can be wired to the button; it does nothing when no listener is attached.
    /// </summary>
    public void onResendButtonClicked()
    {
        if (onResendButton != null)
        {
            onResendButton(_orderInfo);
        }
    }



    /// <summary>
    /// Reads the PNG bytes synchronously; exceptions are logged and the sprite is left unchanged.
    /// LoadImage replaces the screen-sized texture's dimensions with the image's own.
    /// </summary>
    private IEnumerator LoadByIO(Image spriteImage, string path)
    {
        yield return null;
        try
        {
            path = VirtualCCHelper.JsonFolderPath + path + ".png";
            System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            fs.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] bytes = new byte[fs.Length];//创建一个长度为文件大小的字节流
            fs.Read(bytes, 0, (int)fs.Length);
            fs.Close();
            fs.Dispose();
            fs = null;
            int width = Screen.width;
            int height = Screen.height;
            Texture2D texture2D = new Texture2D(width, height);
            texture2D.LoadImage(bytes);
            Sprite sprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
            spriteImage.sprite = sprite;
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }

    }
    private IEnumerator LoadSprite(Image spriteImage, string path)
    {
        path = "file://" + VirtualCCHelper.JsonFolderPath + path + ".png";
        WWW www = new WWW(path);
        yield return www;
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            Texture2D texture2D = www.texture;
            Sprite sprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
            if (sprite != null)
            {
                spriteImage.sprite = sprite;
            }
        }
    }
}
