/*
 * Runs a settings screen with four tabs. The glass and screen tabs set the shared sashType, then
 * call InitProduce1, which lists sash counts from VirtualCCHelper.SettingDB and calls InitProduce2
 * to list the opening-way sprites for the chosen count. Clicking a sprite toggles it in both the
 * per-count dictionary and the flat list of that store, then saves it. The data tab's buttons ask
 * for confirmation, then delete stored project, product or order files and lists, save the emptied
 * state and dispatch load signals.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using UniRx;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;
using Newtonsoft.Json;
using System;
using Assets.Scripts.Comm;
using System.IO;
using Assets.Scripts.Signals;
namespace Assets.Scripts.Views
{
    /// <summary>
    /// Strange IoC view. The two injected signals are dispatched only at the end of the clear
    /// routines.
    /// </summary>
    public class CCSettingView : View
    {
        /// <summary>
        /// Dispatched as the last step of clearProject.
        /// </summary>
        [CCInject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        /// <summary>
        /// Dispatched as the last step of ClearProduct.
        /// </summary>
        [CCInject]
        public MS_Main_DataLoad ms_Main_DataLoad { get; set; }

        /// <summary>
        /// Root of the whole screen, hidden by onBackButtonClicked.
        /// </summary>
        public GameObject settingViewGameObject;
        /// <summary>
        /// Parent of the sash-count buttons, which InitProduce1 rebuilds from _itemPrefab1.
        /// </summary>
        public GameObject TargetGroup1;
        private UnityEngine.Object _itemPrefab1;

        /// <summary>
        /// Parent of the sprite buttons, which InitProduce2 rebuilds from _itemPrefab2.
        /// </summary>
        public GameObject TargetGroup2;
        private UnityEngine.Object _itemPrefab2;
        /// <summary>
        /// Tab buttons. The active tab gets the orange background and white text, and the others
        /// get white and black.
        /// </summary>
        public GameObject boShanButtonGameObject;
        public GameObject shaShanButtonGameObject;
        public GameObject dataButtonGameObject;
        public GameObject paraButtonGameObject;

        /// <summary>
        /// Panel holding both lists. OnEnable rebuilds them only when this panel is active.
        /// </summary>
        public GameObject RightPanelPanelGameObject;
        public GameObject DataSettingPanelGameObject;

        public GameObject noticeViewGameObject;
        public GameObject confirmViewGameObject;

        // 当前扇数
        private int currentShanShuIndex = 0;
        // 玻扇数
        private int boShanCount = 2;
        // 纱扇数
        private int shaShanCount = 2;
        // 扇类型
        private SashType sashType = SashType.GlassSash;
        // 前一个Item
        private GameObject preItemPrefab1 = null;

        public GameObject ParaSettingPanel;
        internal void Init()
        {
        }

        /// <summary>
        /// Both prefabs are loaded once here, so InitProduce1 and InitProduce2 depend on Awake
        /// having run before any tab handler.
        /// </summary>
        void Awake()
        {

            _itemPrefab1 = Resources.Load("Prefab/UI/ShanShuItem", typeof(GameObject));
            _itemPrefab2 = Resources.Load("Prefab/UI/ShanTypeItem", typeof(GameObject));
        }

        /// <summary>
        /// Rebuilds the count list for the current sashType and highlights the stored count. It
        /// calls InitProduce2 first, so the sprite list always matches boShanCount or shaShanCount.
        /// </summary>
        void InitProduce1()
        {
            Debug.Log("CCSettingView InitProduce1");
            // Walks children from last to first and destroys each old count button. The new ones
            // are parented below.
            for (int i = TargetGroup1.transform.childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(TargetGroup1.transform.GetChild(i).gameObject);
            }
            // Frees sprites and prefab instances no longer referenced after the old buttons are
            // destroyed.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            // Keys are counts stored as strings, for example "2" or "4". Each maps to the
            // opening-way items chosen for that count.
            Dictionary<string, List<GALSARENOpenWayItem>> dict = null;
            if (sashType == SashType.GlassSash)
            {
                dict = VirtualCCHelper.SettingDB.boShanDict;
            }
            else if (sashType == SashType.ScreenSash)
            {
                dict = VirtualCCHelper.SettingDB.shaShanDict;
            }
            // The previously highlighted button was just destroyed, so the reference is cleared
            // before any new button can claim it.
            preItemPrefab1 = null;
            InitProduce2();
            foreach (KeyValuePair<string, List<GALSARENOpenWayItem>> kvp in dict)
            {
                // One button per dictionary key, so only counts that already have an entry in
                // SettingDB are offered.
                GameObject _item = Instantiate(_itemPrefab1) as GameObject;
                // dirName is declared inside the loop, so each click handler captures its own key
                // rather than the last one.
                string dirName = kvp.Key;
                _item.name = "Item-" + dirName;
                _item.transform.SetParent(TargetGroup1.transform);
                _item.transform.localScale = Vector3.one;

                var btn = _item.GetComponentInChildren<UnityEngine.UI.Button>();
                // A click stores the count for the current sash type, rebuilds the sprites for it
                // and moves the highlight from the old button to this one.
                btn.onClick.AddListener(() =>
                {
                    // 记录本地设置
                    if (sashType == SashType.GlassSash)
                    {
                        // int.Parse needs a numeric key. For key "3", boShanCount becomes 3 and
                        // InitProduce2 then loads the folder ".../GlassSashLeaf/3/".
                        boShanCount = int.Parse(dirName);
                    }
                    else if (sashType == SashType.ScreenSash)
                    {
                        shaShanCount = int.Parse(dirName);
                    }

                    InitProduce2();

                    // Resets the previously selected button to the unselected white-and-black
                    // look.
                    if (preItemPrefab1 != null)
                    {
                        preItemPrefab1.GetComponent<Image>().color = Color.white;
                        preItemPrefab1.GetComponentInChildren<Text>().color = Color.black;
                    }
                    preItemPrefab1 = _item;
                    // The selected colour is RGB (254, 123, 79) scaled to 0–1. All highlights in
                    // this file use it.
                    preItemPrefab1.GetComponent<Image>().color = new Color(254f / 255, 123f / 255, 79f / 255);
                    preItemPrefab1.GetComponentInChildren<Text>().color = Color.white;
                });
                // Label is the key plus the character 扇, for example "4" gives "4扇".
                _item.GetComponentInChildren<Text>().text = dirName + "扇";
                // Preselects the item matching the last chosen count (2 at first). If no key
                // matches, no item is highlighted.
                if (sashType == SashType.GlassSash)
                {
                    if (int.Parse(dirName) == boShanCount)
                    {
                        preItemPrefab1 = _item;
                        preItemPrefab1.GetComponent<Image>().color = new Color(254f / 255, 123f / 255, 79f / 255);
                        preItemPrefab1.GetComponentInChildren<Text>().color = Color.white;
                    }
                }
                else if (sashType == SashType.ScreenSash)
                {
                    if (int.Parse(dirName) == shaShanCount)
                    {
                        preItemPrefab1 = _item;
                        preItemPrefab1.GetComponent<Image>().color = new Color(254f / 255, 123f / 255, 79f / 255);
                        preItemPrefab1.GetComponentInChildren<Text>().color = Color.white;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the sprite list for the current count. Each button toggles its sprite's name in
        /// SettingDB and starts orange when that name is already stored for the count.
        /// </summary>
        void InitProduce2()
        {
            Debug.Log("CCSettingView InitProduce2");
            // Stops any coroutines on this behaviour before the list is torn down.
            StopAllCoroutines();
            for (int i = TargetGroup2.transform.childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(TargetGroup2.transform.GetChild(i).gameObject);
            }
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            string pathStr = null;
            if (sashType == SashType.GlassSash)
            {
                // For boShanCount 4 this is "Textures/SashOpenWay/GlassSashLeaf/4/". LoadAll reads
                // every Sprite under that Resources folder, and an empty folder yields no buttons.
                pathStr = "Textures/SashOpenWay/GlassSashLeaf/" + boShanCount + "/";
            }
            else if (sashType == SashType.ScreenSash)
            {
                pathStr = "Textures/SashOpenWay/ScreenSashLeaf/" + shaShanCount + "/";
            }
            UnityEngine.Object[] sprites = Resources.LoadAll(pathStr, typeof(Sprite));
            for (int i = 0; i < sprites.Length; i++)
            {
                GameObject _item = Instantiate(_itemPrefab2) as GameObject;
                _item.transform.SetParent(TargetGroup2.transform);
                _item.transform.localScale = Vector3.one;

                // The child named "Image" shows the sprite. Its sprite name is the key matched
                // against GALSARENOpenWayItem.Name.
                Image img = _item.transform.Find("Image").GetComponent<Image>();
                if (img != null)
                {
                    img.sprite = sprites[i] as Sprite;
                }
                var btn = _item.GetComponent<UnityEngine.UI.Button>();
                // The handler reads boShanCount or shaShanCount when clicked, not when built.
                // Since a count change always rebuilds this list, the two agree.
                btn.onClick.AddListener(() =>
                {
                    if (sashType == SashType.GlassSash)
                    {
                        // If the count already has a list, the click toggles this sprite.
                        // Otherwise the first selection creates the list and the dictionary key.
                        if (VirtualCCHelper.SettingDB.boShanDict.ContainsKey(boShanCount.ToString()))
                        {
                            List<GALSARENOpenWayItem> items = VirtualCCHelper.SettingDB.boShanDict[boShanCount.ToString()];
                            GALSARENOpenWayItem targetItem = null;
                            foreach (GALSARENOpenWayItem item in items)
                            {
                                // Items match when the stored name equals the sprite name.
                                if (item.Name.CompareTo(img.sprite.name) == 0)
                                {
                                    targetItem = item;
                                    break;
                                }
                            }
                            if (targetItem != null)
                            {
                                // Removes the item from both the flat list and the per-count list
                                // so the two stay in step. The button returns to white.
                                VirtualCCHelper.SettingDB.boShanList.Remove(targetItem);
                                items.Remove(targetItem);
                                _item.GetComponent<Image>().color = Color.white;
                            }
                            else
                            {
                                // Adds a new item tagged with the count as a string, to both
                                // lists, and marks the button orange.
                                GALSARENOpenWayItem newItem = new GALSARENOpenWayItem();
                                newItem.Name = img.sprite.name;
                                newItem.shanShu = boShanCount.ToString();
                                items.Add(newItem);
                                _item.GetComponent<Image>().color = new Color(254f / 255, 123f / 255, 79f / 255);
                                VirtualCCHelper.SettingDB.boShanList.Add(newItem);
                            }

                        }
                        else
                        {
                            // First sprite chosen for this count. Adding the key makes this count
                            // appear as a button the next time InitProduce1 runs.
                            GALSARENOpenWayItem newItem = new GALSARENOpenWayItem();
                            newItem.Name = img.sprite.name;
                            newItem.shanShu = boShanCount.ToString();

                            List<GALSARENOpenWayItem> items = new List<GALSARENOpenWayItem>();
                            items.Add(newItem);
                            _item.GetComponent<Image>().color = new Color(254f / 255, 123f / 255, 79f / 255);
                            VirtualCCHelper.SettingDB.boShanList.Add(newItem);
                            VirtualCCHelper.SettingDB.boShanDict.Add(boShanCount.ToString(), items);
                        }
                    }
                    else if (sashType == SashType.ScreenSash)
                    {
                        // Screen-sash branch, the same toggle applied to shaShanDict and
                        // shaShanList.
                        if (VirtualCCHelper.SettingDB.shaShanDict.ContainsKey(shaShanCount.ToString()))
                        {
                            List<GALSARENOpenWayItem> items = VirtualCCHelper.SettingDB.shaShanDict[shaShanCount.ToString()];
                            GALSARENOpenWayItem targetItem = null;
                            foreach (GALSARENOpenWayItem item in items)
                            {
                                if (item.Name.CompareTo(img.sprite.name) == 0)
                                {
                                    targetItem = item;
                                    break;
                                }
                            }
                            if (targetItem != null)
                            {
                                VirtualCCHelper.SettingDB.shaShanList.Remove(targetItem);
                                items.Remove(targetItem);
                                _item.GetComponent<Image>().color = Color.white;
                            }
                            else
                            {
                                GALSARENOpenWayItem newItem = new GALSARENOpenWayItem();
                                newItem.Name = img.sprite.name;
                                newItem.shanShu = shaShanCount.ToString();
                                items.Add(newItem);
                                _item.GetComponent<Image>().color = new Color(254f / 255, 123f / 255, 79f / 255);
                                VirtualCCHelper.SettingDB.shaShanList.Add(newItem);
                            }

                        }
                        else
                        {
                            // First screen sprite for this count creates the key in shaShanDict.
                            GALSARENOpenWayItem newItem = new GALSARENOpenWayItem();
                            newItem.Name = img.sprite.name;
                            newItem.shanShu = shaShanCount.ToString();

                            List<GALSARENOpenWayItem> items = new List<GALSARENOpenWayItem>();
                            items.Add(newItem);
                            _item.GetComponent<Image>().color = new Color(254f / 255, 123f / 255, 79f / 255);
                            VirtualCCHelper.SettingDB.shaShanList.Add(newItem);
                            VirtualCCHelper.SettingDB.shaShanDict.Add(shaShanCount.ToString(), items);
                        }
                    }
                    //保存一下
                    VirtualCCHelper.SettingDB.SyncSettingDB();
                });
                // Initial state: a button starts orange only if its sprite name is already stored
                // for the current count. Otherwise the prefab colour stays.
                if (sashType == SashType.GlassSash)
                {
                    if (VirtualCCHelper.SettingDB.boShanDict.ContainsKey(boShanCount.ToString()))
                    {
                        List<GALSARENOpenWayItem> items = VirtualCCHelper.SettingDB.boShanDict[boShanCount.ToString()];
                        foreach (GALSARENOpenWayItem item in items)
                        {
                            if (item.Name.CompareTo(img.sprite.name) == 0)
                            {
                                _item.GetComponent<Image>().color = new Color(254f / 255, 123f / 255, 79f / 255);
                                break;
                            }
                        }
                    }
                }
                else if (sashType == SashType.ScreenSash)
                {
                    if (VirtualCCHelper.SettingDB.shaShanDict.ContainsKey(shaShanCount.ToString()))
                    {
                        List<GALSARENOpenWayItem> items = VirtualCCHelper.SettingDB.shaShanDict[shaShanCount.ToString()];
                        foreach (GALSARENOpenWayItem item in items)
                        {
                            if (item.Name.CompareTo(img.sprite.name) == 0)
                            {
                                _item.GetComponent<Image>().color = new Color(254f / 255, 123f / 255, 79f / 255);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides the whole screen. OnEnable rebuilds the lists when it is shown again.
        /// </summary>
        public void onBackButtonClicked()
        {
            settingViewGameObject.SetActive(false);
        }
        /// <summary>
        /// Switches to glass sashes. InitProduce1 rebuilds both lists from boShanDict and
        /// preselects boShanCount.
        /// </summary>
        public void onBoShanButtonClicked()
        {
            boShanButtonGameObject.GetComponent<Image>().color = new Color(254f / 255, 123f / 255, 79f / 255);
            boShanButtonGameObject.GetComponentInChildren<Text>().color = Color.white;
            shaShanButtonGameObject.GetComponent<Image>().color = Color.white;
            shaShanButtonGameObject.GetComponentInChildren<Text>().color = Color.black;
            dataButtonGameObject.GetComponent<Image>().color = Color.white;
            dataButtonGameObject.GetComponentInChildren<Text>().color = Color.black;
            paraButtonGameObject.GetComponent<Image>().color = Color.white;
            paraButtonGameObject.GetComponentInChildren<Text>().color = Color.black;
            paraButtonGameObject.GetComponent<Image>().color = Color.white;
            paraButtonGameObject.GetComponentInChildren<Text>().color = Color.black;

            sashType = SashType.GlassSash;
            InitProduce1();

            RightPanelPanelGameObject.SetActive(true);
            DataSettingPanelGameObject.SetActive(false);
            ParaSettingPanel.SetActive(false);
        }
        /// <summary>
        /// Switches to screen sashes, rebuilding from shaShanDict and preselecting shaShanCount.
        /// </summary>
        public void onShaShanButtonClicked()
        {
            boShanButtonGameObject.GetComponent<Image>().color = Color.white;
            boShanButtonGameObject.GetComponentInChildren<Text>().color = Color.black;
            shaShanButtonGameObject.GetComponent<Image>().color = new Color(254f / 255, 123f / 255, 79f / 255);
            shaShanButtonGameObject.GetComponentInChildren<Text>().color = Color.white;
            dataButtonGameObject.GetComponent<Image>().color = Color.white;
            dataButtonGameObject.GetComponentInChildren<Text>().color = Color.black;
            paraButtonGameObject.GetComponent<Image>().color = Color.white;
            paraButtonGameObject.GetComponentInChildren<Text>().color = Color.black;

            sashType = SashType.ScreenSash;
            InitProduce1();

            RightPanelPanelGameObject.SetActive(true);
            DataSettingPanelGameObject.SetActive(false);
            ParaSettingPanel.SetActive(false);
        }

        /// <summary>
        /// Reopening the screen on the sash panel rebuilds the lists from the current store and
        /// sashType.
        /// </summary>
        void OnEnable()
        {
            if (RightPanelPanelGameObject.activeInHierarchy)
            {
                InitProduce1();
            }
        }

        /// <summary>
        /// Only swaps panels and tab colours. The sash lists are left as they are.
        /// </summary>
        public void onDataSettingButtonClicked()
        {
            boShanButtonGameObject.GetComponent<Image>().color = Color.white;
            boShanButtonGameObject.GetComponentInChildren<Text>().color = Color.black;
            shaShanButtonGameObject.GetComponent<Image>().color = Color.white;
            shaShanButtonGameObject.GetComponentInChildren<Text>().color = Color.black;
            dataButtonGameObject.GetComponent<Image>().color = new Color(254f / 255, 123f / 255, 79f / 255);
            dataButtonGameObject.GetComponentInChildren<Text>().color = Color.white;
            paraButtonGameObject.GetComponent<Image>().color = Color.white;
            paraButtonGameObject.GetComponentInChildren<Text>().color = Color.black;

            RightPanelPanelGameObject.SetActive(false);
            DataSettingPanelGameObject.SetActive(true);
            ParaSettingPanel.SetActive(false);
        }

        /// <summary>
        /// Shows a dialog titled 提示 with the given text through CCMainNoticeView.
        /// </summary>
        void showNotice(string content)
        {
            CCMainNoticeView noticeView = noticeViewGameObject.GetComponent<CCMainNoticeView>();
            noticeView.showDialog("提示", content, 1f);
        }

        /// <summary>
        /// removeAllDelegate runs before the new handler is added, so handlers left by other clear
        /// buttons do not also run on OK.
        /// </summary>
        public void onClearPrjectButtonClicked()
        {
            CCMainConfirmView confirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
            confirmView.showDialog("提示", "确定删除所有项目数据吗?");
            confirmView.removeAllDelegate();
            confirmView.onOkButton += () =>
            {
                clearProject();
                showNotice("清除数据成功");
            };
        }

        /// <summary>
        /// For every project category, deletes each map's files, empties its product list and
        /// recursively deletes its folder. It then empties and saves the category list, clears and
        /// saves ERP colour data, drops the current category and dispatches the project load
        /// signal.
        /// </summary>
        void clearProject()
        {
            foreach (GALSARENProjectCategoryInfo category in VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList)
            {
                foreach (GALSARENMapInfo mapInfo in category.productList)
                {
                    mapInfo.DeleteFiles();
                }
                category.productList.Clear();
                // For sub-directory "A" this is JsonFolderPath + "/A/". Delete(true) removes
                // everything beneath it.
                string categoryDir = VirtualCCHelper.JsonFolderPath + "/" + category.getSubDirName() + "/";
                if (Directory.Exists(categoryDir))
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(categoryDir);
                    dirInfo.Delete(true);
                }
            }
            // The list is cleared only after the loop, because clearing it inside the foreach
            // would make the enumerator throw.
            VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Clear();
            VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
            // Sets the colour list to null, not empty, before SyncData saves it.
            VirtualCCHelper.CurrentERPColorData.dataList = null;
            VirtualCCHelper.CurrentERPColorData.SyncData();

            VirtualCCHelper.currentProjectCategory = null;

            ms_Main_ProjectDataLoad.Dispatch();
        }

        public void onClearPrductButtonClicked()
        {
            CCMainConfirmView confirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
            confirmView.showDialog("提示", "确定删除所有窗型数据吗?");
            confirmView.removeAllDelegate();
            confirmView.onOkButton += () =>
            {
                ClearProduct();
                showNotice("清除数据成功");
            };
        }

        /// <summary>
        /// For every product category, deletes each map's files and empties its list, then clears
        /// and saves the category list. Unlike clearProject, no folder is removed.
        /// </summary>
        void ClearProduct()
        {
            foreach (GALSARENProductCategoryInfo category in VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList)
            {
                foreach (GALSARENMapInfo mapInfo in category.productList)
                {
                    mapInfo.DeleteFiles();
                }
                category.productList.Clear();
            }
            VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Clear();
            VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();

            // Drops the current category, then dispatches the product load signal.
            VirtualCCHelper.currentProductCategory = null;
            ms_Main_DataLoad.Dispatch();
        }

        public void onClearOrderButtonClicked()
        {
            CCMainConfirmView confirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
            confirmView.showDialog("提示", "确定删除所有订单数据吗?");
            confirmView.removeAllDelegate();
            confirmView.onOkButton += () =>
            {
                clearOrder();
                showNotice("清除数据成功");
            };
        }

        /// <summary>
        /// Deletes each local order's files, empties and saves the order list, removes the
        /// ImageCache folder, then empties and saves the main-order list.
        /// </summary>
        void clearOrder()
        {
            foreach (GALSARENOrderInfo orderInfo in VirtualCCHelper.OrderDB.LocalOrderList)
            {
                orderInfo.DeleteFiles();
            }
            // Cleared after the loop for the same enumerator reason as in clearProject.
            VirtualCCHelper.OrderDB.LocalOrderList.Clear();
            SyncOrder();

            string orderCacheDir = VirtualCCHelper.JsonFolderPath + "ImageCache/";
            if (Directory.Exists(orderCacheDir))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(orderCacheDir);
                dirInfo.Delete(true);
            }
            VirtualCCHelper.MainOrderDB.LocalMainOrderList.Clear();
            SyncMainOrder();
        }

        /// <summary>
        /// Serialises MainOrderDB with JsonUtility and writes it as UTF-8. FileMode.Create replaces
        /// any existing file. Nothing is written when MainOrderDB is null.
        /// </summary>
        private void SyncMainOrder()
        {
            if (VirtualCCHelper.MainOrderDB != null)
            {
                string json = JsonUtility.ToJson(VirtualCCHelper.MainOrderDB);
                string file = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMainOrderInfoFileName;
                FileStream fs = new FileStream(file, FileMode.Create);
                byte[] data = System.Text.Encoding.UTF8.GetBytes(json);
                fs.Write(data, 0, data.Length);
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Same write pattern as SyncMainOrder, for OrderDB and its own file name.
        /// </summary>
        private void SyncOrder()
        {
            if (VirtualCCHelper.OrderDB != null)
            {
                string json = JsonUtility.ToJson(VirtualCCHelper.OrderDB);
                string file = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalOrderInfoFileName;
                FileStream fs = new FileStream(file, FileMode.Create);
                byte[] data = System.Text.Encoding.UTF8.GetBytes(json);
                fs.Write(data, 0, data.Length);
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Clears projects, then products, then orders under one confirmation, and shows a single
        /// notice at the end.
        /// </summary>
        public void onClearAllButtonClicked()
        {
            CCMainConfirmView confirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
            confirmView.showDialog("提示", "确定删除所有数据吗?");
            confirmView.removeAllDelegate();
            confirmView.onOkButton += () =>
            {
                clearProject();
                ClearProduct();
                clearOrder();
                showNotice("清除数据成功");
            };
        }


        /// <summary>
        /// Shows only the parameter panel and highlights its tab.
        /// </summary>
        public void onParaSettingButtonClicked()
        {
            boShanButtonGameObject.GetComponent<Image>().color = Color.white;
            boShanButtonGameObject.GetComponentInChildren<Text>().color = Color.black;
            shaShanButtonGameObject.GetComponent<Image>().color = Color.white;
            shaShanButtonGameObject.GetComponentInChildren<Text>().color = Color.black;
            dataButtonGameObject.GetComponent<Image>().color = Color.white;
            dataButtonGameObject.GetComponentInChildren<Text>().color = Color.black;
            paraButtonGameObject.GetComponent<Image>().color = new Color(254f / 255, 123f / 255, 79f / 255);
            paraButtonGameObject.GetComponentInChildren<Text>().color = Color.white;

            RightPanelPanelGameObject.SetActive(false);
            DataSettingPanelGameObject.SetActive(false);
            ParaSettingPanel.SetActive(true);
        }
    }
}
