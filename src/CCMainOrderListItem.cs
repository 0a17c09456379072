/*
 * Fills one row of an order list from a GALSARENMainOrderItem and handles its two buttons with
 * HTTP requests built from the order ID. initItem writes the customer fields, sends a check
 * request whose reply sets the confirm label, and attaches the button handlers. The confirm button
 * fetches the order's values and opens a Confirmations panel with the distinct ones; the status
 * button opens a child-order panel. A parsed reply whose rtnInfo lacks "success" shows a short
 * message through the ShowMessage coroutine, while failed or missing responses are ignored.
 */
using Assets.Scripts.Comm;
using BestHTTP;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CCMainOrderListItem : MonoBehaviour
{

    private GALSARENMainOrderItem mainOrderItem;
    private UnityEngine.Object confirmationPrefab;
    private UnityEngine.Object childOrderStatusPrefab;
    public Text IDText;
    public Text NameText;
    public Text TelephoneText;
    public Text AddressText;
    public Text DateTimeText;
    public Button StatusBtn;
    public Button ConfirmBtn;
    public Text ConfirmText;
    public Text OtherText;

    /// <summary>
    /// Shared instance from GetInstance, used only to check whether the first returned value has an
    /// image.
    /// </summary>
    AsyncImageDownload asyncImageDownload;

    void Awake()
    {
        // Both prefabs are loaded once per row and instantiated only after a successful reply.
        this.confirmationPrefab = Resources.Load("Prefab/UI/Confirmations", typeof(GameObject));
        this.childOrderStatusPrefab = Resources.Load("Prefab/UI/ChildOrderGUI", typeof(GameObject));
        asyncImageDownload = AsyncImageDownload.GetInstance();
    }

    /// <summary>
    /// RemoveAllListeners removes only listeners added from script, so any listeners set in the
    /// Inspector stay attached.
    /// </summary>
    public void OnDestroy()
    {
        ConfirmBtn.onClick.RemoveAllListeners();
        StatusBtn.onClick.RemoveAllListeners();
    }
    /// <summary>
    /// 初始化订单
    /// </summary>
    public void initItem(int index, GALSARENMainOrderItem orderInfo)
    {
        this.mainOrderItem = orderInfo;
        // The row shows the index it was given, not the order ID.
        this.IDText.text = index.ToString();
        this.NameText.text = this.mainOrderItem.customer_name;
        this.TelephoneText.text = this.mainOrderItem.customer_phone;
        this.AddressText.text = this.mainOrderItem.customer_addr;
        this.DateTimeText.text = this.mainOrderItem.create_time.ToString();

        // The check request goes out before the listeners are attached; its reply arrives later
        // through a callback and only changes ConfirmText.
        RefrenceConfirm();
        //确认按钮
        ConfirmBtn.onClick.AddListener(RequestConfirm);
        //状态按钮
        StatusBtn.onClick.AddListener(RequestStatus);
    }

    void RefrenceConfirm()
    {
        // GetOrderGroupImageURL is a format string whose {0} is filled with orderID; this request
        // and RequestConfirm's are identical and differ only in their callback.
        string getConformURL = string.Format(VirtualCCHelper.GetOrderGroupImageURL, mainOrderItem.orderID);
        var req = new HTTPRequest(new System.Uri(getConformURL), OnCheckResult);
        // Each request times out after 3 seconds, and a timed-out request reaches the callback
        // without a successful response, so it is ignored.
        req.Timeout = TimeSpan.FromSeconds(3);
        req.Send();
    }
    void RequestConfirm()
    {
        string getConformURL = string.Format(VirtualCCHelper.GetOrderGroupImageURL, mainOrderItem.orderID);
        var req = new HTTPRequest(new System.Uri(getConformURL), OnRequestConfirFinished);
        req.Timeout = TimeSpan.FromSeconds(3);
        req.Send();
    }

    void RequestStatus()
    {
        string getConformURL = string.Format(VirtualCCHelper.GetOrderStatusURL, mainOrderItem.orderID);
        var req = new HTTPRequest(new System.Uri(getConformURL), OnRequestStatusFinished);
        req.Timeout = TimeSpan.FromSeconds(3);
        req.Send();
    }

    void OnCheckResult(HTTPRequest request, HTTPResponse response)
    {
        // Only a successful HTTP response is parsed; rtnInfo must then contain "success", and only
        // the first custorderGuid entry is checked.
        if (response != null && response.IsSuccess)
        {
            try
            {
                string receiveStr = Encoding.UTF8.GetString(response.Data);
                RtnJson tempConfirmedRtn = JsonUtility.FromJson<RtnJson>(receiveStr);
                if (tempConfirmedRtn.rtnInfo.Contains("success"))
                {
                    RtnJsonItem item = tempConfirmedRtn.custorderGuid.FirstOrDefault();
                    if (item != null)
                    {
                        // CheckImage on the first entry's value chooses between the two labels; an
                        // empty custorderGuid list leaves the label unchanged.
                        if (asyncImageDownload.CheckImage(item.value))
                        {
                            ConfirmText.text = "加载";
                        }
                        else
                        {
                            ConfirmText.text = "获取";
                        }
                    }
                }

            }
            catch (Exception e)
            {
                Debug.Log(e);
            }

        }
    }

    void OnRequestConfirFinished(HTTPRequest request, HTTPResponse response)
    {
        if (response != null && response.IsSuccess)
        {
            try
            {
                string receiveStr = Encoding.UTF8.GetString(response.Data);
                RtnJson tempConfirmedRtn = JsonUtility.FromJson<RtnJson>(receiveStr);
                if (tempConfirmedRtn.rtnInfo.Contains("success"))
                {
                    GameObject confirmationInfo = Instantiate(this.confirmationPrefab) as GameObject;
                    ConfirmationsMgr confirmationsMgr = confirmationInfo.GetComponent<ConfirmationsMgr>();
                    // Values are appended to pathList and then de-duplicated, keeping the order of
                    // first occurrence. Example: values A, B, A give A, B.
                    tempConfirmedRtn.custorderGuid.ForEach(delegate (RtnJsonItem item)
                    {
                        confirmationsMgr.pathList.Add(item.value);
                    });
                    confirmationsMgr.pathList = confirmationsMgr.pathList.Distinct().ToList();
                    // Setting the component's name renames its GameObject to the order ID, and the
                    // object is stored in VirtualCCHelper.ConfirmGUI before InitConfirm runs.
                    confirmationsMgr.name = mainOrderItem.orderID;
                    VirtualCCHelper.ConfirmGUI = confirmationInfo;
                    confirmationsMgr.InitConfirm();
                    ConfirmText.text = "加载";
                }
                else
                {
                    // Stopping by name before restarting restarts the two-second message, so two
                    // timers never overlap and clear the text early.
                    StopCoroutine("ShowMessage");
                    StartCoroutine("ShowMessage");
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }

        }
    }


    void OnRequestStatusFinished(HTTPRequest request, HTTPResponse response)
    {
        if (response != null && response.IsSuccess)
        {
            try
            {
                string receiveStr = Encoding.UTF8.GetString(response.Data);
                RtnJson tempConfirmedRtn = JsonUtility.FromJson<RtnJson>(receiveStr);
                if (tempConfirmedRtn.rtnInfo.Contains("success"))
                {
                    GameObject confirmationInfo = Instantiate(this.childOrderStatusPrefab) as GameObject;
                    CCChildOrderMgr childOrderMgr = confirmationInfo.GetComponent<CCChildOrderMgr>();
                    // The order ID and the full custorderGuid list are passed to InitCC.
                    childOrderMgr.InitCC(mainOrderItem.orderID, tempConfirmedRtn.custorderGuid);
                }
                else
                {
                    StopCoroutine("ShowMessage");
                    StartCoroutine("ShowMessage");
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }

        }
    }

    /// <summary>
    /// Shows a fixed message in OtherText for two seconds, then clears it; it is started by name so
    /// that StopCoroutine("ShowMessage") can cancel it.
    /// </summary>
    IEnumerator ShowMessage()
    {
        OtherText.text = "远端未处理";
        yield return new WaitForSeconds(2f);
        OtherText.text = "";
    }
}
