/*
 * Shows an import dialog with product categories on the left and the designs of the current
 * category on the right, and hands the designs the user ticked to the onOkButton subscribers.
 * Awake loads both item prefabs and builds the left list, calling the first item's click handler
 * while no category is current. Each left click highlights that item, stores its category in
 * currentProductCategory and rebuilds the right panel, which OnEnable also rebuilds. On OK the
 * ticked designs have their selected flags cleared and get fresh Guids, and the dialog closes only
 * if at least one design was ticked.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCMainImportView : strange.extensions.mediation.impl.View
    {
        public GameObject dialogBgGameObject;
        public GameObject importDialogGameObject;
        public GameObject titleTextGameObject;
        public GameObject leftTargetGroup;
        private UnityEngine.Object _leftItemPrefab;
        /// <summary>
        /// The button object of the highlighted left item, reset to unselected colors when another
        /// item is clicked; null until the first click.
        /// </summary>
        private GameObject preLeftGameObject;
        private CCLeftMgrItemView preLeftMgrItemView;
        /// <summary>
        /// Category whose designs fill the right panel and whose ticked designs OK collects; it
        /// stays set across openings, so the first-item click in InitLeftProduce happens only while
        /// it is null.
        /// </summary>
        private GALSARENProductCategoryInfo currentProductCategory;
        public GameObject rightTargetGroup;
        private UnityEngine.Object _rightItemPrefab;

        internal void Init()
        {
        }

        public delegate void okButtonEventHandler(List<GALSARENMapInfo> mapInfos);
        public event okButtonEventHandler onOkButton;
        public delegate void cancelButtonEventHandler();
        public event cancelButtonEventHandler onCancelButton;

        void Awake()
        {
            this._leftItemPrefab = Resources.Load("Prefab/UI/ProductLeftMgrItem", typeof(GameObject));
            this._rightItemPrefab = Resources.Load("Prefab/UI/MapItem", typeof(GameObject));

            // Awake runs before OnEnable, so a category chosen here is already current when
            // OnEnable fills the right panel.
            InitLeftProduce();
        }

        void OnEnable()
        {
            // Each time the object is enabled, the right panel is rebuilt from the current
            // category and VirtualCCHelper.filterStr.
            RefreshRightPanel();
        }

        public void removeAllDelegate()
        {
            if (onOkButton != null)
            {
                foreach (okButtonEventHandler handler in onOkButton.GetInvocationList())
                {
                    onOkButton -= handler;
                }
            }
            if (onCancelButton != null)
            {
                foreach (cancelButtonEventHandler handler in onCancelButton.GetInvocationList())
                {
                    onCancelButton -= handler;
                }
            }
        }

        public void showDialog(string title)
        {
            dialogBgGameObject.SetActive(true);
            importDialogGameObject.SetActive(true);
            titleTextGameObject.GetComponent<Text>().text = title;
        }

        public void onOkButtonClicked()
        {
            List<GALSARENMapInfo> mapInfoArray = new List<GALSARENMapInfo>();
            // Clearing selected as each design is collected means a reopened dialog starts with
            // nothing ticked.
            foreach (GALSARENMapInfo mapInfo in currentProductCategory.productList)
            {
                if (mapInfo.selected)
                {
                    mapInfoArray.Add(mapInfo);
                    mapInfo.selected = false;
                }
            }
            // The new Guids are written into the same objects held in
            // currentProductCategory.productList, so the category's own entries change too.
            mapInfoArray.ForEach(delegate(GALSARENMapInfo item)
            {
                //保证导入时Guid的唯一性.
                item.Guid = Guid.NewGuid();
            });
            // With nothing ticked, the dialog stays open and onOkButton is not raised.
            if (mapInfoArray.Count > 0)
            {
                dialogBgGameObject.SetActive(false);
                importDialogGameObject.SetActive(false);
                if (onOkButton != null)
                {
                    onOkButton(mapInfoArray);
                }
            }
        }

        public void onCancelButtonClicked()
        {
            dialogBgGameObject.SetActive(false);
            importDialogGameObject.SetActive(false);
            if (onCancelButton != null)
            {
                onCancelButton();
            }
        }

        void InitLeftProduce()
        {
            // Without loaded category data, the old left items are kept and nothing is rebuilt.
            if (VirtualCCHelper.ProductCategoryInfoData == null) return;
            Debug.Log("CCMainImportView InitLeftProduce");
            //清空
            for (var i = this.leftTargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                // Destroy only takes effect at the end of the frame, so walking from the last
                // index down removes every child without depending on childCount shrinking.
                Destroy(this.leftTargetGroup.transform.GetChild(i).gameObject);
            }
            int index = 0;
            foreach (GALSARENProductCategoryInfo item in VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList)
            {
                GameObject go = Instantiate(this._leftItemPrefab) as GameObject;
                go.name = "Item-" + item.Id;
                go.transform.SetParent(this.leftTargetGroup.transform);
                // SetParent keeps the world transform by default, which can change the item's
                // scale under the group, so the scale is reset to one afterwards.
                go.transform.localScale = Vector3.one;
                CCLeftMgrItemView leftMgrItem = go.GetComponent<CCLeftMgrItemView>();
                leftMgrItem.initItem(item);
                // Each handler closes over this iteration's leftMgrItem and item, so each button
                // selects its own category.
                leftMgrItem.onItemButton += delegate (GALSARENProductCategoryInfo productCategoryInfo)
                {
                    // Only one left item is highlighted at a time: the previous one goes back to a
                    // white background with black text before the clicked one takes the highlight
                    // color with white text.
                    if (this.preLeftGameObject != null)
                    {
                        this.preLeftGameObject.GetComponent<Image>().color = Color.white;
                        this.preLeftGameObject.GetComponentInChildren<Text>().color = Color.black;
                    }
                    this.preLeftMgrItemView = leftMgrItem;
                    this.preLeftGameObject = leftMgrItem.itemButtonGameObject;
                    this.preLeftGameObject.GetComponent<Image>().color = new Color(254 / 255f, 123 / 255f, 79 / 255f);
                    this.preLeftGameObject.GetComponentInChildren<Text>().color = Color.white;
                    this.currentProductCategory = item;
                    RefreshRightPanel();
                };
                leftMgrItem.operationButtonGameObject.SetActive(false);
                Text text = go.GetComponentInChildren<Text>();
                text.text = item.Name;
                if (this.currentProductCategory == null && index == 0)
                {
                    leftMgrItem.onItemButtonClicked();
                }
                index++;
            }
        }

        internal void RefreshRightPanel()
        {
            // Nothing is cleared until a JSON folder path is known; a null current category still
            // clears the panel but adds nothing.
            if (VirtualCCHelper.JsonFolderPath == null) return;
            //清空
            for (var i = this.rightTargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(this.rightTargetGroup.transform.GetChild(i).gameObject);
            }
            if (this.currentProductCategory == null) return;
            int index = 0;
            foreach (GALSARENMapInfo item in currentProductCategory.productList)
            {
                // The filter is a case-sensitive substring test on MapName, and an empty filter
                // shows every design. Example: the filter "ab" shows "cab-1" but not "AB-1".
                if (VirtualCCHelper.filterStr.Length == 0 || item.MapName.Contains(VirtualCCHelper.filterStr))
                {
                    GameObject rightGO = Instantiate(this._rightItemPrefab) as GameObject;
                    // Names come from a running count of the items shown, so with a filter the
                    // matches are numbered 0, 1, 2 and so on rather than by their position in the
                    // list.
                    rightGO.name = "Item-" + index.ToString();
                    rightGO.transform.SetParent(this.rightTargetGroup.transform);
                    rightGO.transform.localScale = Vector3.one;
                    CCMapItemView mapItemView = rightGO.GetComponent<CCMapItemView>();
                    mapItemView.initItem(item);
                    mapItemView.moreButton.SetActive(false);
                    index++;
                }
            }
        }
    }
}
