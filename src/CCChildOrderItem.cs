/*
 * Fills one row of a child order list. Init stores a running number, the main order id, a child
 * order id and a status, and RefrenceUI writes them to the labels. For the thumbnail, it finds the
 * main order in MainOrderDB, then the entry of its CustomerDesignGuidList whose value equals the
 * child id, then the OrderDB order whose guid is that entry's key, and loads that order's PNG from
 * disk. If any lookup finds nothing, the row keeps its text and gets no image.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;

public class CCChildOrderItem : MonoBehaviour
{
    public RawImage targetImage;
    public Text idText;
    public Text statusText;

    string idFormat = "编号: {0}";
    string statusFormat = "子单号:{0}\n状态:{1}";

    int id = 1;
    string mainOrderID = string.Empty;
    string childOrderID = string.Empty;
    string childStatus = string.Empty;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int _id, string _mainOrderID, string _orderId, string _status)
    {
        id = _id;
        mainOrderID = _mainOrderID;
        childOrderID = _orderId;
        childStatus = _status;

        RefrenceUI();
    }

    void RefrenceUI()
    {
        idText.text = string.Format(idFormat, id);
        statusText.text = string.Format(statusFormat, childOrderID, childStatus);

        GALSARENMainOrderItem mainOrderInfo = VirtualCCHelper.MainOrderDB.LocalMainOrderList.Find(order => order.orderID == mainOrderID);
        if (mainOrderInfo == null)
        {
            return;
        }

        RtnJsonItem childOrderInfo = mainOrderInfo.CustomerDesignGuidList.Find(order => order.value == childOrderID);
        if (childOrderInfo == null)
        {
            return;
        }

        GALSARENOrderInfo order2 = VirtualCCHelper.OrderDB.LocalOrderList.Find(order => order.guid == childOrderInfo.key);
        if (order2 == null)
        {
            return;
        }

        StartCoroutine(this.LoadSprite(targetImage , string.Format("{0}/{1}", VirtualCCHelper.currentProjectCategory.getSubDirName(), order2.OrderName)));
    }

    IEnumerator LoadSprite(RawImage spriteImage, string path)
    {
        path = "file://"+VirtualCCHelper.JsonFolderPath + path + "L" + ".png";
        Debug.Log("Path:" + path);
        WWW www = new WWW(path);
        yield return www;
        // A failed load, such as a missing file, leaves the image's texture unchanged.
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            spriteImage.texture = www.texture;
        }
    }

}
