/*
 * Shows the locally stored orders as a list of rows and lets each row be resent to the server.
 * Each time the view is enabled, InitProduce clears the old rows and builds one row per entry of
 * VirtualCCHelper.OrderDB.LocalOrderList. When a resend gets a reply, the order's status is
 * recorded, ProjectDataChangedSignal is dispatched, SyncOrder writes the whole order database to
 * disk and the list is rebuilt.
 */
using Assets.Scripts.Comm;
using FairyGUI;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Zentanex.Unity.Communication.Client;
using System.IO;
using Zentanex.Unity.Communication;

namespace Assets.Scripts.Views
{
    public class CCOrderListView : View
    {
        /// <summary>
        /// Dispatched after each resend reply, once the order's status has changed and before the
        /// database is saved.
        /// </summary>
        public Signal ProjectDataChangedSignal = new Signal();
        public GameObject orderListViewGameObject;
        public GameObject TargetGroup;
        private UnityEngine.Object _itemPrefab;
        private Zentanex.Unity.Communication.Client.HttpClient httpClient;

        public CCOrderListView()
        {
        }

        internal void Init()
        {
        }

        private void Awake()
        {
            // Loaded once here and cloned for every order row in InitProduce.
            _itemPrefab = Resources.Load("Prefab/UI/OrderListItem", typeof(GameObject));
            httpClient = UnityCommunicationManager.CreateInstance().GetHttpClient();
        }

        /// <summary>
        /// Reads a whole text file; a missing file yields the literal string "error" instead of an
        /// exception.
        /// </summary>
        private string LoadFile(string fullPath)
        {


            FileInfo file = new FileInfo(fullPath);
            if (!file.Exists)
            {
                return "error";
            }
            StreamReader sr = null;
            sr = File.OpenText(fullPath);

            string content = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            return content;
        }

        private void InitProduce()
        {
            // With no order database loaded there is nothing to show, and the old rows are left in
            // place.
            if (VirtualCCHelper.OrderDB == null)
            {
                return;
            }
            Debug.Log("CCOrderListView InitProduce");
            StopAllCoroutines();
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }
            Resources.UnloadUnusedAssets();
            GC.Collect();
            int count = 0;
            // Walks the list backwards, so the last stored order becomes the first row: orders A,
            // B, C show as C, B, A.
            for (int i = VirtualCCHelper.OrderDB.LocalOrderList.Count - 1; i >= 0; i--)
            {
                GALSARENOrderInfo orderInfo = VirtualCCHelper.OrderDB.LocalOrderList[i];
                GameObject go = Instantiate(_itemPrefab) as GameObject;
                go.name = "Item-" + orderInfo.OrderName;
                go.transform.SetParent(TargetGroup.transform);
                go.transform.localScale = Vector3.one;

                CCOrderListItemView itemAdapter = go.GetComponent<CCOrderListItemView>();
                itemAdapter.initItem(orderInfo);
                // A row's resend reads the saved file named after the order from OrderFolderPath
                // and posts it to JsonServerURL as UTF-8 bytes.
                itemAdapter.onResendButton += delegate (GALSARENOrderInfo info)
                {
                    String path = VirtualCCHelper.OrderFolderPath + info.OrderName;
                    String lines = LoadFile(path);
                    byte[] wholeJsonByte = Encoding.UTF8.GetBytes(lines);
                    httpClient.BeginPostHttpContent(VirtualCCHelper.JsonServerURL, wholeJsonByte,
                      delegate (string result)
                      {
                          RtnJson rtnJson = JsonUtility.FromJson<RtnJson>(result);
                          // A reply whose rtnInfo contains "success" anywhere marks the order
                          // SendSuccess; any other reply marks it SendFail.
                          if (rtnJson.rtnInfo.Contains("success"))
                          {
                              orderInfo.OrderStatus = CCOrderStatus.SendSuccess;
                          }
                          else
                          {
                              orderInfo.OrderStatus = CCOrderStatus.SendFail;
                          }

                          ProjectDataChangedSignal.Dispatch();
                          // Saving before the rebuild keeps the file on disk in step with the
                          // status the new rows show.
                          SyncOrder();
                          InitProduce();
                      });
                };
                count += 1;
            }
        }

        /// <summary>
        /// Shape of the server reply; the fields are public so JsonUtility can fill them by name.
        /// </summary>
        public class RtnJson
        {
            public string rtnCode;
            public string rtnInfo;
        }

        private void SyncOrder()
        {
            if (VirtualCCHelper.OrderDB != null)
            {
                string json = JsonUtility.ToJson(VirtualCCHelper.OrderDB);
                string jsonPath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalOrderInfoFileName;
                // FileMode.Create replaces any existing file, so the file holds only the current
                // database, not appended copies.
                FileStream fs = new FileStream(jsonPath, FileMode.Create);
                byte[] data = System.Text.Encoding.UTF8.GetBytes(json);
                fs.Write(data, 0, data.Length);
                if (fs != null)
                {
                    fs.Close();
                }
            }

        }

        public void onBackButtonClicked()
        {
            orderListViewGameObject.SetActive(false);
        }



        /// <summary>
        /// Rebuilds the rows every time the view becomes active, so a reopened list shows the
        /// latest statuses.
        /// </summary>
        private void OnEnable()
        {
            InitProduce();
        }
    }
}
