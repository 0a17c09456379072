/*
 * Collects customer details and per-design order settings for the selected map designs, then
 * builds an order from the design files on disk and posts it as JSON to the order server.
 * FillUserInfo must run after selectedMapInfos is set. It fills the customer fields from the
 * current project category and builds one detail row per map; each row's callbacks fill the
 * product, count and note dictionaries. DoPrice and SendJson read those dictionaries, plus the
 * design JSON and an image for each map, to build CustomerDesignData records. Sending goes DoSend,
 * then SendOrder, then SendJson. Shared VirtualCCHelper records are written back to JSON files
 * under the config folder, and the order files are written again when a successful reply marks
 * orders as sent.
 */
using Assets.Scripts.Comm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Zentanex.Unity.Communication.Client;


namespace Assets.Scripts.Views
{
    public class CCUISaveView : strange.extensions.mediation.impl.View
    {
        private string file;
        public GameObject CustomNameObject;
        public GameObject TelephoneObject;
        public GameObject AddressObject;
        public GameObject OtherObject;

        /// <summary>
        /// //订货人姓名
        /// </summary>
        InputField inputFieldCustomName;
        /// <summary>
        /// //订货人电话
        /// </summary>
        InputField inputFieldTelephone;
        /// <summary>
        /// //订货人地址
        /// </summary>
        InputField inputFieldAddress;
        /// <summary>
        /// //备注信息
        /// </summary>
        InputField inputFieldOther;
        public GameObject SendBtnObj;
        public GameObject CancelObj;
        public GameObject PriceObj;
        public GameObject OrderPriceUIObj;

        public GameObject Background;


        public GameObject UserObject;
        public GameObject UserSelectObject;

        public GameObject UserGroup;
        public GameObject UserBtnOkObject;
        public GameObject UserBtnCancelObject;



        public GameObject SaveToLocalGameObject;

        /// <summary>
        /// Copied into VirtualCCHelper.ChoiceProduceID on send; OnEnable resets it to 0 and nothing
        /// else in this class changes it.
        /// </summary>
        int scriptId = 0;

        private UnityEngine.Object userPrefab;

        /// <summary>
        /// Picked entry for the user picker, or -1 for none; DoSelect stores the row's user Id
        /// here, and UpdateUserInfo uses it as a list index only when it falls inside the list
        /// bounds.
        /// </summary>
        private int SelectID;

        /// <summary>
        /// Designs this order covers; must be assigned before FillUserInfo, because InitProduce,
        /// DoPrice and SendOrder all iterate it.
        /// </summary>
        public List<GALSARENMapInfo> selectedMapInfos;

        private Dictionary<int, int> TopDropDownDic = new Dictionary<int, int>();
        private Dictionary<int, int> SecondDropDownDic = new Dictionary<int, int>();
        private Dictionary<int, int> ThirdDropDownDic = new Dictionary<int, int>();

        public strange.extensions.signal.impl.Signal<string> SaveSignal = new strange.extensions.signal.impl.Signal<string>();
        public strange.extensions.signal.impl.Signal ProjectDataChangedSignal = new strange.extensions.signal.impl.Signal();


        /// <summary>
        /// True while the customer fields are taken as typed by hand; confirming the user picker
        /// clears it, and OnEnable sets it again each time the panel opens.
        /// </summary>
        private bool addUserFlag = true;

        private HttpClient httpClient;

        private UnityEngine.Object _itemPrefab;

        public GameObject TargetGroup;

        /// <summary>
        /// 所有产品详细规格
        /// </summary>
        private Dictionary<GALSARENMapInfo, ProductInfoKS> selectedMapInfosDic = new Dictionary<GALSARENMapInfo, ProductInfoKS>();
        /// <summary>
        /// 所有窗子的樘子数量
        /// </summary>
        private Dictionary<int, int> countDic = new Dictionary<int, int>();
        /// <summary>
        /// 所有备注信息
        /// </summary>
        private Dictionary<int, string> otherInfoDic = new Dictionary<int, string>();

        public GameObject orderListViewGameObject;


        /// <summary>
        /// Caches components and wires buttons once; the input field references set here are used
        /// by FillUserInfo and DoSend, so Awake must have run before either is called. Both prefabs
        /// are loaded from Resources here and instantiated later for user rows and order detail
        /// rows.
        /// </summary>
        void Awake()
        {
            this.SelectID = -1;

            userPrefab = Resources.Load("Prefab/UI/UserItem", typeof(GameObject));
            _itemPrefab = Resources.Load("Prefab/UI/OrderDetailItem", typeof(GameObject));

            inputFieldCustomName = CustomNameObject.GetComponent<InputField>();
            inputFieldTelephone = TelephoneObject.GetComponent<InputField>();
            inputFieldAddress = AddressObject.GetComponent<InputField>();
            inputFieldOther = OtherObject.GetComponent<InputField>();

            Button buttonSend = SendBtnObj.GetComponent<Button>();
            // Offline users get a disabled send button; DoSend also returns early for offline
            // users.
            buttonSend.interactable = VirtualCCHelper.IsOffLineUser ? false : true;
            buttonSend.onClick.AddListener(() => { this.DoSend(); });
            Button buttonCancel = CancelObj.GetComponent<Button>();
            buttonCancel.onClick.AddListener(() => { this.DoCancel(); });
            Button buttonPrice = PriceObj.GetComponent<Button>();
            buttonPrice.onClick.AddListener(() => { this.DoPrice(); });

            Button buttonUser = UserObject.GetComponent<Button>();
            buttonUser.onClick.AddListener(DoOpenUser);

            Button buttonUserSelectOK = UserBtnOkObject.GetComponent<Button>();
            buttonUserSelectOK.onClick.AddListener(DoUserSelectOk);
            Button buttonUserCancel = UserBtnCancelObject.GetComponent<Button>();
            buttonUserCancel.onClick.AddListener(DoUserSelectCancel);

            Toggle toggle = SaveToLocalGameObject.GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(DoValueChanged);

            // The user picker starts hidden and is shown only by DoOpenUser.
            UserSelectObject.SetActive(false);
           
            httpClient = UnityCommunicationManager.CreateInstance().GetHttpClient();
        }

        /// <summary>
        /// Call after selectedMapInfos is set: copies name, phone, address and note from
        /// VirtualCCHelper.currentProjectCategory into the fields, then rebuilds the detail rows.
        /// </summary>
        public void FillUserInfo()
        {
            GALSARENProjectCategoryInfo curGALSARENProjectCategoryInfo = VirtualCCHelper.currentProjectCategory;
            inputFieldCustomName.text = curGALSARENProjectCategoryInfo.Name;
            inputFieldTelephone.text = curGALSARENProjectCategoryInfo.Telephone;
            inputFieldAddress.text = curGALSARENProjectCategoryInfo.Address;
            inputFieldOther.text = curGALSARENProjectCategoryInfo.otherInfo;

            InitProduce();
        }
        /// <summary>
        /// The save-to-local toggle only sets the shared VirtualCCHelper.SaveToLocalDB flag; this
        /// class does not read it.
        /// </summary>
        private void DoValueChanged(bool arg0)
        {
            Debug.Log("Save To Local DB :" + arg0);
            VirtualCCHelper.SaveToLocalDB = arg0;
        }

        /// <summary>
        /// Cancel leaves addUserFlag as it was, so a hand-typed customer is still added to the user
        /// list on send.
        /// </summary>
        private void DoUserSelectCancel()
        {
            SelectID = -1;
            UserSelectObject.SetActive(false);
        }

        /// <summary>
        /// Copies the picked user into the fields and clears addUserFlag so DoSend does not add
        /// that customer again; the flag is cleared even when no row was picked and SelectID is -1.
        /// </summary>
        private void DoUserSelectOk()
        {
            UpdateUserInfo();
            addUserFlag = false;
            UserSelectObject.SetActive(false);
        }

        private void UpdateUserInfo()
        {
            // An out-of-range value or -1 leaves the fields unchanged; the stored user Id is used
            // directly as the list index.
            if (SelectID >= 0 && SelectID < VirtualCCHelper.UserDB.UserList.Count)
            {
                inputFieldCustomName.text = VirtualCCHelper.UserDB.UserList[SelectID].Name;
                inputFieldTelephone.text = VirtualCCHelper.UserDB.UserList[SelectID].TelePhone;
                inputFieldAddress.text = VirtualCCHelper.UserDB.UserList[SelectID].Address;
            }
        }

        /// <summary>
        /// Rebuilds the picker from UserDB each time it opens and resets the selection, so pressing
        /// OK without clicking a row changes no field.
        /// </summary>
        private void DoOpenUser()
        {
            SelectID = -1;
            UserSelectObject.SetActive(true);

            // Removes old rows from the last child to the first; Destroy takes effect at the end
            // of the frame.
            for (int i = UserGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(UserGroup.transform.GetChild(i).gameObject);
            }

            foreach (CCUserInfo item in VirtualCCHelper.UserDB.UserList)
            {

                GameObject userRow = Instantiate(userPrefab) as GameObject;
                userRow.transform.SetParent(UserGroup.transform);
                userRow.transform.localScale = Vector3.one;

                Button _button = userRow.GetComponent<Button>();

                // Each row's handler captures that row's user Id; clicking only records it, and OK
                // applies it.
                _button.onClick.AddListener(() => { this.DoSelect(_button, item.Id); });

                // Fills the row's Text children by object name, so the prefab's children must be
                // named exactly ID, Name, Telephone and Adress.
                foreach (Transform itemChild in userRow.transform)
                {

                    if (itemChild.gameObject.name == "ID")
                    {
                        itemChild.GetComponent<Text>().text = item.Id.ToString();
                    }
                    if (itemChild.gameObject.name == "Name")
                    {
                        itemChild.GetComponent<Text>().text = item.Name;
                    }
                    if (itemChild.gameObject.name == "Telephone")
                    {
                        itemChild.GetComponent<Text>().text = item.TelePhone;
                    }
                    if (itemChild.gameObject.name == "Adress")
                    {
                        itemChild.GetComponent<Text>().text = item.Address;
                    }
                }
            }
        }

        private void DoSelect(Button button, int id)
        {
            SelectID = id;
        }

        /// <summary>
        /// Opens the price panel and gives it two lists built in the order of selectedMapInfos, one
        /// design record and one product per map, then has it refresh. A map without a chosen
        /// product gets an empty ProductInfoKS, so both lists keep the same length and index i in
        /// each refers to the same map.
        /// </summary>
        private void DoPrice()
        {
            OrderPriceUIObj.SetActive(true);

            CCOrderPriceView ccorderPriceView = OrderPriceUIObj.GetComponent<CCOrderPriceView>();
            ccorderPriceView.selectedMapInfos = selectedMapInfos;

            List<CustomerDesignData> customerDesignList = new List<CustomerDesignData>();
            List<ProductInfoKS> productInfoKSList = new List<ProductInfoKS>();

            foreach (GALSARENMapInfo item in selectedMapInfos)
            {
                // Design JSON is read from JsonFolderPath/<project subdir>/<MapName>CCData; a
                // missing file makes LoadFile return the text "error", which then becomes
                // JsonContent.
                string fullPath = VirtualCCHelper.JsonFolderPath + "/" + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + item.MapName + "CCData";
                string content = this.LoadFile(fullPath);

                CustomerDesignData customerDesignDataObj = new CustomerDesignData();
                customerDesignDataObj.id = 10;

                // The count defaults to 1 when the detail row never reported one.
                if (countDic.ContainsKey(item.MapID))
                {
                    customerDesignDataObj.count = countDic[item.MapID];
                }
                else
                {
                    customerDesignDataObj.count = 1;
                }

                if (otherInfoDic.ContainsKey(item.MapID))
                {
                    customerDesignDataObj.note = otherInfoDic[item.MapID];
                }

                customerDesignDataObj.DesignAttrList = new List<cc_customer_design_attr>();

                if (selectedMapInfosDic.ContainsKey(item))
                {
                    ProductInfoKS productInfoKSObj = selectedMapInfosDic[item];

                    customerDesignDataObj.name = productInfoKSObj.Name;
                    customerDesignDataObj.script_id = productInfoKSObj.Id;

                    // Each order format becomes an attribute. The attribute labelled 樘数 takes the
                    // row count instead of its stored value, e.g. count 3 gives value "3". The 总宽
                    // and 总高 values are parsed into width and height, and Double.Parse throws
                    // FormatException on text it cannot parse.
                    foreach (order_format orderFormat in productInfoKSObj.OrderFormats)
                    {
                        cc_customer_design_attr designDataAttObj = new cc_customer_design_attr();
                        designDataAttObj.Id = orderFormat.id;
                        designDataAttObj.label = orderFormat.label;
                        designDataAttObj.name = orderFormat.name;

                        if (orderFormat.label.CompareTo("樘数") == 0)
                        {
                            designDataAttObj.value = customerDesignDataObj.count.ToString();
                        }
                        else
                        {
                            designDataAttObj.value = orderFormat.value;
                        }

                        if (orderFormat.label.CompareTo("总宽") == 0)
                        {
                            customerDesignDataObj.width = Double.Parse(orderFormat.value);
                        }
                        else if (orderFormat.label.CompareTo("总高") == 0)
                        {
                            customerDesignDataObj.height = Double.Parse(orderFormat.value);
                        }

                        customerDesignDataObj.DesignAttrList.Add(designDataAttObj);
                    }
                }


                customerDesignDataObj.JsonContent = content;

                // The price view loads <MapName>.png; LoadImage returns null when that file is
                // absent, leaving ContentImage null.
                string imagePath = VirtualCCHelper.JsonFolderPath + "/" + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + item.MapName + ".png";
                byte[] bytes = LoadImage(imagePath);
                customerDesignDataObj.ContentImage = bytes;

                customerDesignList.Add(customerDesignDataObj);

                if (selectedMapInfosDic.ContainsKey(item))
                {
                    ProductInfoKS productInfoKSObj = selectedMapInfosDic[item];
                    productInfoKSList.Add(productInfoKSObj);
                }
                else
                {
                    productInfoKSList.Add(new ProductInfoKS());
                }
            }

            ccorderPriceView.customerDesignList = customerDesignList;
            ccorderPriceView.productInfoKSList = productInfoKSList;

            ccorderPriceView.FillUserInfo();
        }

        private void DoCancel()
        {
            this.DoClose();
        }

        // Close form
        private void DoClose()
        {
            Background.SetActive(false);
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// The guards run in this order and each returns without any message: offline user, no
        /// network, no product data, empty name, empty phone. The address may be empty.
        /// </summary>
        private void DoSend()
        {
            if (VirtualCCHelper.IsOffLineUser == true)
            {
                return;
            }

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return;
            }

            if (VirtualCCHelper.ProductInfoData == null)
            {
                return;
            }

            if (inputFieldCustomName.text == null || inputFieldCustomName.text.Length < 1)
            {
                return;
            }

            if (inputFieldTelephone.text == null || inputFieldTelephone.text.Length < 1)
            {
                return;
            }

            // The shared CustomerOrderData is created on the first send and reused afterwards, so
            // each field set below overwrites the previous order's values.
            if (VirtualCCHelper.CustomerOrderData == null)
            {
                VirtualCCHelper.CustomerOrderData = new CustomerOrderData();
            }

            // Post-increment: the order takes the current counter and the counter moves on, e.g.
            // orderID 5 gives id 5 and leaves orderID at 6.
            VirtualCCHelper.CustomerOrderData.id = VirtualCCHelper.orderID++;
            VirtualCCHelper.CustomerOrderData.guid = Guid.NewGuid().ToString();

            VirtualCCHelper.CustomerOrderData.agency_id = VirtualCCHelper.AgencyId;
            VirtualCCHelper.CustomerOrderData.customer_name = inputFieldCustomName.text;
            VirtualCCHelper.CustomerOrderData.customer_phone = inputFieldTelephone.text;
            VirtualCCHelper.CustomerOrderData.customer_addr = inputFieldAddress.text;
            VirtualCCHelper.CustomerOrderData.handler = VirtualCCHelper.Handler;

            VirtualCCHelper.ChoiceProduceID = scriptId;

            // A customer typed in rather than picked from the list is kept for the next orders' list.
            if (addUserFlag)
            {
                // The new user's Id is the list count before adding, e.g. with three users it is
                // 3, which is also its index, as UpdateUserInfo expects.
                VirtualCCHelper.UserDB.UserList.Add(new CCUserInfo() { Id = VirtualCCHelper.UserDB.UserList.Count, Name = inputFieldCustomName.text, TelePhone = inputFieldTelephone.text, Address = inputFieldAddress.text });
            }

            SendOrder();

            // The panel closes right after the post is started; the reply is handled later by the
            // callback in SendJson.
            this.DoCancel();
        }

        /// <summary>
        /// Chooses which selected maps to send by matching local orders whose OrderName equals
        /// MapName, first match winning. Example: A already SendSuccess, B earlier UnSend, C with
        /// no record gives [B, C], and C first gets a new UnSend record through InitOrder. If every
        /// map was already sent the list is empty, and SendJson still posts an order with no
        /// designs.
        /// </summary>
        private void SendOrder()
        {
            List<GALSARENMapInfo> needSendMapInfos = new List<GALSARENMapInfo>();

            foreach (GALSARENMapInfo item in selectedMapInfos)
            {
                GALSARENOrderInfo localCCOrderInfo = null;
                foreach (GALSARENOrderInfo orderInfo in VirtualCCHelper.OrderDB.LocalOrderList)
                {
                    if (orderInfo.OrderName == item.MapName)
                    {
                        localCCOrderInfo = orderInfo;
                        break;
                    }
                }

                if (localCCOrderInfo != null)
                {
                    if (localCCOrderInfo.OrderStatus != CCOrderStatus.SendSuccess)
                    {
                        needSendMapInfos.Add(item);
                    }
                }
                else
                {
                    InitOrder(item);
                    needSendMapInfos.Add(item);
                }
            }

            SendJson(needSendMapInfos);
            // Runs right after the post starts, so these files hold the state before the server
            // replies; the reply callback writes the order files again.
            SyncLocalData();
        }

        /// <summary>
        /// The new record keeps its own copy of the current CustomerOrderData.
        /// </summary>
        private void InitOrder(GALSARENMapInfo mapInfo)
        {
            // The new record starts as UnSend, stamped with local time text, and takes its guid
            // from the map, the same guid SendJson puts on that map's design.
            GALSARENOrderInfo localCCOrderInfo = new GALSARENOrderInfo();
            localCCOrderInfo.mapId = mapInfo.MapID;
            localCCOrderInfo.OrderName = mapInfo.MapName;
            localCCOrderInfo.OrderStatus = CCOrderStatus.UnSend;
            localCCOrderInfo.OrderTime = DateTime.Now.ToString();

            localCCOrderInfo.customerOrderData = JsonUtility.FromJson<CustomerOrderData>(JsonUtility.ToJson(VirtualCCHelper.CustomerOrderData));
            localCCOrderInfo.guid = mapInfo.GuidString;

            if (!VirtualCCHelper.OrderDB.LocalOrderList.Contains(localCCOrderInfo))
            {
                VirtualCCHelper.OrderDB.LocalOrderList.Add(localCCOrderInfo);
            }

            // Writes OrderDB at once, so the UnSend record is on disk before the send starts.
            this.SyncOrder();
        }

        /// <summary>
        /// Returns the literal text "error" for a missing path instead of throwing, so callers
        /// always get a string; File.OpenText decodes the file as UTF-8.
        /// </summary>
        private String LoadFile(string fullPath)
        {
            FileInfo t = new FileInfo(fullPath);
            if (!t.Exists)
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

        /// <summary>
        /// Returns null for a missing path, otherwise the whole file's bytes from a single Read
        /// call, with the stream length cast to int.
        /// </summary>
        private byte[] LoadImage(string fullPath)
        {
            FileInfo t = new FileInfo(fullPath);
            if (!t.Exists)
            {
                return null;
            }

            FileStream sr = new FileStream(fullPath, FileMode.Open, FileAccess.Read);
            sr.Seek(0, SeekOrigin.Begin);

            byte[] bytes = new byte[sr.Length];
            sr.Read(bytes, 0, (int)sr.Length);
            sr.Close();
            sr.Dispose();
            sr = null;

            return bytes;
        }


        /// <summary>
        /// Builds one CustomerDesignData per map to send, the same way DoPrice does plus the map
        /// guid, and writes each to its own order file. It then posts all of them together with the
        /// shared CustomerOrderData, stamped here with the current time.
        /// </summary>
        private void SendJson(List<GALSARENMapInfo> needSendMapInfos)
        {
            CustomerOrderMapper customerOrderMapperObj = new CustomerOrderMapper();
            VirtualCCHelper.CustomerOrderData.create_time = DateTime.Now;

            customerOrderMapperObj.CustomerOrderData = VirtualCCHelper.CustomerOrderData;
            customerOrderMapperObj.CustomerDesignList = new List<CustomerDesignData>();
            List<CustomerDesignData> CustomerDesignDataList = new List<CustomerDesignData>();
            foreach (GALSARENMapInfo item in needSendMapInfos)
            {
                string fullPath = VirtualCCHelper.JsonFolderPath + "/" + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + item.MapName + "CCData";
                string content = this.LoadFile(fullPath);

                CustomerDesignData customerDesignDataObj = new CustomerDesignData();
                customerDesignDataObj.id = 10;
                customerDesignDataObj.guid = item.GuidString;
                customerDesignDataObj.count = countDic.ContainsKey(item.MapID) ? countDic[item.MapID] : 1;
                if (otherInfoDic.ContainsKey(item.MapID))
                {
                    customerDesignDataObj.note = otherInfoDic[item.MapID];
                }
                customerDesignDataObj.DesignAttrList = new List<cc_customer_design_attr>();

                if (selectedMapInfosDic.ContainsKey(item))
                {
                    ProductInfoKS productInfoKSObj = selectedMapInfosDic[item];

                    customerDesignDataObj.name = productInfoKSObj.Name;
                    customerDesignDataObj.script_id = productInfoKSObj.Id;

                    foreach (order_format orderFormat in productInfoKSObj.OrderFormats)
                    {
                        cc_customer_design_attr designDataAttObj = new cc_customer_design_attr();
                        designDataAttObj.Id = orderFormat.id;
                        designDataAttObj.label = orderFormat.label;
                        designDataAttObj.name = orderFormat.name;

                        if (orderFormat.label.CompareTo("樘数") == 0)
                        {
                            designDataAttObj.value = customerDesignDataObj.count.ToString();
                        }
                        else
                        {
                            designDataAttObj.value = orderFormat.value;
                        }
                        if (orderFormat.label.CompareTo("总宽") == 0)
                        {
                            customerDesignDataObj.width = Double.Parse(orderFormat.value);
                        }
                        else if (orderFormat.label.CompareTo("总高") == 0)
                        {
                            customerDesignDataObj.height = Double.Parse(orderFormat.value);
                        }

                        customerDesignDataObj.DesignAttrList.Add(designDataAttObj);
                    }
                }

                customerDesignDataObj.JsonContent = content;

                // The sent image is <MapName>L.png, not the <MapName>.png the price view loads.
                string imagePath = VirtualCCHelper.JsonFolderPath + "/" + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + item.MapName + "L.png";
                byte[] bytes = LoadImage(imagePath);
                customerDesignDataObj.ContentImage = bytes;

                CustomerDesignDataList.Add(customerDesignDataObj);

                // The mapper's list is cleared and refilled for each map, so each per-map file
                // holds the shared order plus only that design; the full list is put back after
                // the loop for the post.
                customerOrderMapperObj.CustomerDesignList.Clear();
                customerOrderMapperObj.CustomerDesignList.Add(customerDesignDataObj);

                string json1 = JsonUtility.ToJson(customerOrderMapperObj);
                byte[] buff = System.Text.Encoding.UTF8.GetBytes(json1);


                // OrderFolderPath is joined without a separator, so it must end with one;
                // FileMode.Create overwrites an earlier file for the same map.
                string fullpath = VirtualCCHelper.OrderFolderPath + item.MapName;
                FileStream fileStream = new FileStream(fullpath, FileMode.Create);
                fileStream.Write(buff, 0, buff.Length);
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
            customerOrderMapperObj.CustomerDesignList = CustomerDesignDataList;

            string json = JsonUtility.ToJson(customerOrderMapperObj);
            byte[] byteData = System.Text.Encoding.UTF8.GetBytes(json);

            // The post is asynchronous; the callback receives the reply text.
            httpClient.BeginPostHttpContent(VirtualCCHelper.JsonServerURL, byteData, (result) =>
            {
                RtnJson rtnJson = JsonUtility.FromJson<RtnJson>(result);
                // A reply counts as success when rtnInfo contains "success". Otherwise the
                // callback returns, local orders keep their earlier status, and SendOrder picks
                // them again on the next send.
                CCOrderStatus status = (rtnJson.rtnInfo.Contains("success") ? CCOrderStatus.SendSuccess : CCOrderStatus.SendFail);
                if (status != CCOrderStatus.SendSuccess)
                {
                    return;
                }

                Debug.Log("*****************************************************");
                rtnJson.custGuid.ForEach(x => { Debug.Log("MainGUID:" + x.key + "  order:" + x.value); });

                //设置成功的
                needSendMapInfos.ForEach(item =>
                {
                    // Each sent map's record is found by name and marked SendSuccess. It is given
                    // the server order id whose key equals the record's stored order guid, or an
                    // empty string when the reply has none.
                    GALSARENOrderInfo currentCCOrderInfo = VirtualCCHelper.OrderDB.LocalOrderList.Find((order => { return order.OrderName == item.MapName; }));
                    if (currentCCOrderInfo != null)
                    {
                        currentCCOrderInfo.OrderStatus = status;

                        RtnJsonItem OrderGuid = rtnJson.custorderGuid.Find(order => { return order.key == currentCCOrderInfo.customerOrderData.guid; });
                        currentCCOrderInfo.CCOrderID = (OrderGuid != null ? OrderGuid.value : string.Empty);
                    }

                });
                // The first custGuid entry is taken as the main order. A main order item is added
                // only when MainOrderDB exists and no item already has that guid, and it lists
                // every design guid pair from the reply.
                RtnJsonItem MainOrder = rtnJson.custGuid.FirstOrDefault();
                if (VirtualCCHelper.MainOrderDB != null && !VirtualCCHelper.MainOrderDB.LocalMainOrderList.Exists(item => { return item.guid == MainOrder.key; }))
                {
                    GALSARENMainOrderItem MainOrderItem = new GALSARENMainOrderItem(customerOrderMapperObj);
                    MainOrderItem.orderID = MainOrder.value;
                    rtnJson.custorderGuid.ForEach(item => { MainOrderItem.CustomerDesignGuidList.Add(item); });
                    VirtualCCHelper.MainOrderDB.LocalMainOrderList.Add(MainOrderItem);
                }

                // Main orders and orders are written to disk before listeners are told that
                // project data changed.
                SyncMainOrder();
                SyncOrder();
                ProjectDataChangedSignal.Dispatch();
            });

        }

        private void SyncMainOrder()
        {
            if (VirtualCCHelper.MainOrderDB != null)
            {
                string json = JsonUtility.ToJson(VirtualCCHelper.MainOrderDB);
                string fullPath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMainOrderInfoFileName;
                FileStream fileStream = new FileStream(fullPath, FileMode.Create);
                byte[] buff = System.Text.Encoding.UTF8.GetBytes(json);
                fileStream.Write(buff, 0, buff.Length);
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }

        }

        /// <summary>
        /// Writes each shared database to its JSON file under ConfigFolderPath; the two category
        /// data objects write themselves through their own methods.
        /// </summary>
        private void SyncLocalData()
        {
            SyncProduce();
            SyncUser();
            SyncOrder();
            SyncMap();
            SyncProductCategory();
            SyncProjectCategory();
        }

        private void SyncProduce()
        {
            // Serializes with JsonUtility, encodes as UTF-8 and overwrites the file through
            // FileMode.Create; nothing is written when ProductInfoData is null.
            if (VirtualCCHelper.ProductInfoData != null)
            {
                string json = JsonUtility.ToJson(VirtualCCHelper.ProductInfoData);
                string fullPath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProduceFileName;
                FileStream fileStream = new FileStream(fullPath, FileMode.Create);
                byte[] buff = System.Text.Encoding.UTF8.GetBytes(json);
                fileStream.Write(buff, 0, buff.Length);
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        private void SyncUser()
        {
            if (VirtualCCHelper.UserDB != null)
            {
                string json = JsonUtility.ToJson(VirtualCCHelper.UserDB);
                string fullPath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalUserFileName;
                FileStream fileStream = new FileStream(fullPath, FileMode.Create);
                byte[] buff = System.Text.Encoding.UTF8.GetBytes(json);
                fileStream.Write(buff, 0, buff.Length);
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        private void SyncOrder()
        {
            if (VirtualCCHelper.OrderDB != null)
            {
                string json = JsonUtility.ToJson(VirtualCCHelper.OrderDB);
                string fullPath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalOrderInfoFileName;
                FileStream fileStream = new FileStream(fullPath, FileMode.Create);
                byte[] buff = System.Text.Encoding.UTF8.GetBytes(json);
                fileStream.Write(buff, 0, buff.Length);
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        private void SyncMap()
        {
            if (VirtualCCHelper.UserDB != null)
            {
                string json = JsonUtility.ToJson(VirtualCCHelper.MapDB);
                string fullPath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMapFileName;
                FileStream fileStream = new FileStream(fullPath, FileMode.Create);
                byte[] buff = System.Text.Encoding.UTF8.GetBytes(json);
                fileStream.Write(buff, 0, buff.Length);
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        private void SyncProductCategory()
        {
            if (VirtualCCHelper.ProductCategoryInfoData != null)
            {
                VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
            }
        }

        private void SyncProjectCategory()
        {
            if (VirtualCCHelper.ProjectCategoryInfoData != null)
            {
                VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
            }
        }

        /// <summary>
        /// Runs each time the panel is shown, so every opening starts with the customer taken as
        /// typed by hand and scriptId at 0.
        /// </summary>
        private void OnEnable()
        {
            addUserFlag = true;
            scriptId = 0;
        }

        /// <summary>
        /// Rebuilds one detail row per selected map. The rows report product, count and note
        /// changes through callbacks that keep the three dictionaries current for DoPrice and
        /// SendJson.
        /// </summary>
        private void InitProduce()
        {
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }

            // Asks Unity to unload assets that are no longer referenced and forces a garbage
            // collection before the new rows are made.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            foreach (GALSARENMapInfo mapInfo in selectedMapInfos)
            {
                GameObject itemRow = Instantiate(_itemPrefab) as GameObject;
                // The row name carries the MapID, e.g. Item-12.
                itemRow.name = "Item-" + mapInfo.MapID;
                itemRow.transform.SetParent(TargetGroup.transform);
                itemRow.transform.localScale = Vector3.one;

                CCOrderDetailItemView ccOrderDetailItemView = itemRow.GetComponent<CCOrderDetailItemView>();
                ccOrderDetailItemView.onProductInfoKSChanged += delegate (ProductInfoKS productInfoKS)
                {
                    // Remove then Add replaces an entry, since Dictionary.Add throws on an
                    // existing key, so the latest report wins. The keys are the map objects from
                    // selectedMapInfos, which DoPrice and SendJson look up.
                    if (selectedMapInfosDic.ContainsKey(mapInfo))
                    {
                        selectedMapInfosDic.Remove(mapInfo);
                    }
                    selectedMapInfosDic.Add(mapInfo, productInfoKS);
                };

                ccOrderDetailItemView.onCountChanged += delegate (int count)
                {
                    if (countDic.ContainsKey(mapInfo.MapID))
                    {
                        countDic.Remove(mapInfo.MapID);
                    }
                    countDic.Add(mapInfo.MapID, count);
                };

                ccOrderDetailItemView.onOtherInfoChanged += delegate (string otherInfo)
                {
                    if (otherInfoDic.ContainsKey(mapInfo.MapID))
                    {
                        otherInfoDic.Remove(mapInfo.MapID);
                    }
                    otherInfoDic.Add(mapInfo.MapID, otherInfo);
                };

                // Handlers are attached before initItem, so any value the row reports while
                // initialising is already captured.
                ccOrderDetailItemView.initItem(mapInfo);
            }
        }


        /// <summary>
        /// Shows the order list panel without closing this one.
        /// </summary>
        public void onOrderListButtonClicked()
        {
            orderListViewGameObject.SetActive(true);
        }
    }
}
