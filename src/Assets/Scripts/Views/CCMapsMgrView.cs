/*
 * Builds and manages the left-hand menu of product categories and decides which category the map
 * list shows. InitProduce clears the menu and creates one ProductLeftMgrItem per category, hooking
 * select, delete and rename callbacks. Selecting an item writes
 * VirtualCCHelper.currentProductCategory and raises DataFilterSignal, which the mediator forwards
 * so the map list refreshes. Create, rename and delete each edit
 * VirtualCCHelper.ProductCategoryInfoData, call SyncProductCategory and rebuild the menu.
 * preGameObject remembers the highlighted button so its colours can be reset, and the filter
 * buttons set or clear the shared filter string before raising the same signal.
 */
using Assets.Scripts.Comm;
using Newtonsoft.Json;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCMapsMgrView : strange.extensions.mediation.impl.View
    {



        public GameObject getnameViewGameObject;
        public GameObject confirmViewGameObject;
        public GameObject TargetGroup;
        public GameObject scrollViewGameobject;
        private ScrollRect scrollRect;
        private UnityEngine.Object _itemPrefab;
        public Signal DataFilterSignal = new Signal();
        public GameObject filterStrGameObject;
        /// <summary>
        /// The currently highlighted button, whose colours are restored when another is chosen;
        /// CallBack also stores a tree item here.
        /// </summary>
        private GameObject preGameObject;
        private CCLeftMgrItemView preLeftMgrItemView;

        internal void Init()
        {
            preGameObject = null;
        }

        void Awake()
        {
            // InitProduce returns early without building anything if this prefab failed to load.
            _itemPrefab = Resources.Load("Prefab/UI/ProductLeftMgrItem", typeof(GameObject));
            scrollRect = scrollViewGameobject.GetComponent<ScrollRect>();
        }


        /// <summary>
        /// A remote load and a local load rebuild the menu in exactly the same way.
        /// </summary>
        internal void RemoteUpdateLeftMenu()
        {
            CleanProduce();
            InitProduce();

        }

        internal void UpdateLeftMenu()
        {
            CleanProduce();
            InitProduce();

        }
        private void CleanProduce()
        {

        }

        public void onFilterByStrButtonClicked()
        {
            InputField inputField = filterStrGameObject.GetComponent<InputField>();
            VirtualCCHelper.filterStr = inputField.text;
            // The Find check only resets the tint when the highlighted object has a TreeViewButton
            // child; otherwise nothing is changed.
            if (preGameObject != null && preGameObject.transform.Find("TreeViewButton") != null)
                preGameObject.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            VirtualCCHelper.filterIds = new List<int>();
            DataFilterSignal.Dispatch();
        }

        public void onShowAllButtonClicked()
        {
            if (preGameObject != null && preGameObject.transform.Find("TreeViewButton") != null)
                preGameObject.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            VirtualCCHelper.filterIds = new List<int>();
            // The shared string and the input box are cleared together so they stay in step; with
            // an empty string RefreshPanel shows every map in the category.
            VirtualCCHelper.filterStr = string.Empty;
            InputField inputField = filterStrGameObject.GetComponent<InputField>();
            inputField.text = string.Empty;
            DataFilterSignal.Dispatch();
        }

        public void onCreateButtonClicked()
        {
            CCMainGetnameView mainGetnameView = getnameViewGameObject.GetComponent<CCMainGetnameView>();
            mainGetnameView.showDialog("输入图库名称", string.Empty);
            // Clearing handlers from earlier uses of the shared name dialog stops them from also
            // running on this OK.
            mainGetnameView.removeAllDelegate();
            mainGetnameView.onOkButton += delegate (string value) {
                // The new Id is one above the largest existing Id, so Ids 1, 4 and 2 give 5, and
                // an empty list gives 1; every created category is top level with ParentId 0.
                int maxId = 0;
                foreach (var productCategoryInfo in VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList)
                {
                    if (productCategoryInfo.Id > maxId)
                        maxId = productCategoryInfo.Id;
                }
                GALSARENProductCategoryInfo newProductCategoryInfo = new GALSARENProductCategoryInfo();
                newProductCategoryInfo.Id = maxId + 1;
                newProductCategoryInfo.ParentId = 0;
                newProductCategoryInfo.Name = value;
                VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Add(newProductCategoryInfo);
                VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
 

                // currentProductCategory is unchanged, so the rebuild re-selects the item that was
                // selected before.
                InitProduce();
            };
        }

        private void InitProduce()
        {

            if (_itemPrefab == null)
                return;

            if (VirtualCCHelper.ProductCategoryInfoData == null)
                return;

            for (var i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            int pos = 0;

            foreach (var productCategoryInfo in VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList)
            {
                GameObject obj = UnityEngine.Object.Instantiate(_itemPrefab) as GameObject;
                // Items are named by category Id, not by their position in the list.
                obj.name = "Item-" + productCategoryInfo.Id;
                obj.transform.SetParent(TargetGroup.transform);
                obj.transform.localScale = Vector3.one;

                CCLeftMgrItemView leftMgrItem = obj.GetComponent<CCLeftMgrItemView>();
                leftMgrItem.initItem(productCategoryInfo);

                // The handler uses the captured productCategoryInfo. It turns the previous button
                // back to white with black text, tints this one orange (254,123,79) with white
                // text, makes the category current and raises DataFilterSignal so the map list
                // shows its maps.
                leftMgrItem.onItemButton += delegate (GALSARENProductCategoryInfo info)
                {
                    if (preGameObject != null)
                    {
                        preGameObject.GetComponent<Image>().color = Color.white;
                        preGameObject.GetComponentInChildren<Text>().color = Color.black;
                    }
                    preLeftMgrItemView = leftMgrItem;
                    preGameObject = leftMgrItem.itemButtonGameObject;
                    preGameObject.GetComponent<Image>().color = new Color(254f / 255f, 123f / 255f, 79f / 255f, 1f);
                    preGameObject.GetComponentInChildren<Text>().color = Color.white;
                    VirtualCCHelper.currentProductCategory = productCategoryInfo;
                    DataFilterSignal.Dispatch();
                };

                leftMgrItem.onDeleteButton += delegate (GALSARENProductCategoryInfo info)
                {
                    CCMainConfirmView confirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                    confirmView.showDialog("提示", string.Format("确定删除{0}吗?", info.Name));
                    confirmView.removeAllDelegate();
                    confirmView.onOkButton += delegate
                    {
                        // The files of every map in the category are deleted before the category
                        // is removed. Clearing currentProductCategory when it is the deleted one
                        // makes the rebuild select the first remaining item instead.
                        foreach (var mapInfo in info.productList)
                        {
                            mapInfo.DeleteFiles();
                        }

                        VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Remove(info);
                        VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
                        if (VirtualCCHelper.currentProductCategory == info)
                            VirtualCCHelper.currentProductCategory = null;
                        InitProduce();
                    };
                };

                leftMgrItem.onRenameButton += delegate (GALSARENProductCategoryInfo info)
                {
                    CCMainGetnameView mainGetnameView = getnameViewGameObject.GetComponent<CCMainGetnameView>();
                    mainGetnameView.showDialog("输入图库名称", info.Name);
                    mainGetnameView.removeAllDelegate();
                    mainGetnameView.onOkButton += delegate (string value)
                    {
                        // The name is changed on the shared info object in place, so it still
                        // equals currentProductCategory and stays selected after the rebuild.
                        info.Name = value;
                      VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
                        InitProduce();
                    };

                };

                Text text = obj.GetComponentInChildren<Text>();
                text.text = productCategoryInfo.Name;

                // Auto-selection: with no current category the first item is selected, otherwise
                // the item that is the current category, in each case through the item's own click
                // method.
                if (VirtualCCHelper.currentProductCategory == null)
                {
                    if (pos == 0)
                        leftMgrItem.onItemButtonClicked();
                }
                else
                {
                    if (productCategoryInfo == VirtualCCHelper.currentProductCategory)
                        leftMgrItem.onItemButtonClicked();
                }

                pos++;
            }

            // An empty category list leaves nothing selected, so the signal is raised here so the
            // map list still refreshes.
            if (pos == 0)
                DataFilterSignal.Dispatch();
        }

        /// <summary>
        /// Tree-view selection. It resets the previous TreeViewButton to white and tints the new
        /// one orange (1, 0.4336, 0). It then takes the filter ids from the TreeViewItem, clears
        /// the text filter and its input box, and raises DataFilterSignal.
        /// </summary>
        private void CallBack(GameObject item)
        {
            if (preGameObject != null)
                preGameObject.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            item.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1f, 0.4336f, 0f, 1f);

            int ccId = item.transform.GetComponent<TreeViewItem>().CcID;
            Debug.Log("点击了 " + item.transform.Find("TreeViewText").GetComponent<Text>().text + "    ccid:" + ccId);
            preGameObject = item;
            VirtualCCHelper.filterIds = item.transform.GetComponent<TreeViewItem>().GetCurrentIds();
            VirtualCCHelper.filterStr = string.Empty;
            InputField inputField = filterStrGameObject.GetComponent<InputField>();
            inputField.text = string.Empty;
            DataFilterSignal.Dispatch();
        }

    }
}
