/*
 * Builds and drives the left-hand project list, with one instantiated row per entry of
 * VirtualCCHelper.ProjectCategoryInfoData. Each row shows the project's creation date, its name
 * and how many of its maps have a successfully sent order. Selecting a row, filtering by text, and
 * creating, editing or deleting a project all update shared VirtualCCHelper state (current
 * project, filter string, filter ids). When data changed, they persist it through
 * SyncProjectCategory and rebuild the rows with InitProduce. They raise DataFilterSignal so the
 * mediator can trigger re-filtering, and preGameObject and preProjectCategoryInfo remember the
 * highlighted row between these calls.
 */
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views {
    public class TelviMexsMgrView : View {

        /// <summary>
        /// Raised whenever the selection or a filter changes. It carries no data, so listeners read
        /// the new criteria from VirtualCCHelper.filterStr, filterIds and currentProjectCategory.
        /// </summary>
        public Signal DataFilterSignal = new Signal();

        public GameObject projectInfoViewGameObject;
        public GameObject confirmViewGameObject;
        public GameObject TargetGroup;
        public GameObject scrollViewGameobject;
        public GameObject filterStrGameObject;
        /// <summary>
        /// Button object of the currently highlighted row, or the tree item in CallBack. Its colors
        /// are reset before another one is highlighted.
        /// </summary>
        GameObject preGameObject;
        /// <summary>
        /// Project of the highlighted row; the edit and delete buttons only show a notice while it
        /// is null.
        /// </summary>
        GALSARENProjectCategoryInfo preProjectCategoryInfo;
        public GameObject customInfoGameObject;
        public GameObject noticeViewGameObject;

        private ScrollRect scrollRect;
        private UnityEngine.Object _itemPrefab;

        /// <summary>
        /// Called from the mediator's OnRegister; forgets the highlighted row so no stale object
        /// gets recolored.
        /// </summary>
        internal void Init() {
            preGameObject = null;
        }

        /// <summary>
        /// Loads the row prefab once from Resources; every InitProduce call instantiates its rows
        /// from it.
        /// </summary>
        void Awake() {
            //加载项目item预制体
            _itemPrefab = Resources.Load("Prefab/UI/ProjectLeftMgrItem", typeof(GameObject));
            //初始化ScrollRectContent
            scrollRect = scrollViewGameobject.GetComponent<ScrollRect>();
        }

        /// <summary>
        /// Remote and local data loads rebuild the list in exactly the same way.
        /// </summary>
        internal void RemoteUpdateLeftMenu() {
            CleanProduce();
            InitProduce();
        }

        internal void UpdateLeftMenu() {
            CleanProduce();
            InitProduce();
        }

        /// <summary>
        /// 清除生成的方法
        /// </summary>
        private void CleanProduce() {
        }

        /// <summary>
        /// Copies the typed text into VirtualCCHelper.filterStr and empties filterIds, so a text
        /// filter here always replaces any tree-id filter. The previous tree button is whitened
        /// only when it has a TreeViewButton child.
        /// </summary>
        public void onFilterByStrButtonClicked() {
            InputField input = filterStrGameObject.GetComponent<InputField>();
            VirtualCCHelper.filterStr = input.text;
            if (preGameObject != null && preGameObject.transform.Find("TreeViewButton") != null) {
                preGameObject.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            VirtualCCHelper.filterIds = new List<int>();
            DataFilterSignal.Dispatch();
        }

        /// <summary>
        /// Clears the id filter, the text filter and the input box, then raises the signal so
        /// listeners re-filter with empty criteria.
        /// </summary>
        public void onShowAllButtonClicked() {
            if (preGameObject != null && preGameObject.transform.Find("TreeViewButton") != null) {
                preGameObject.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            VirtualCCHelper.filterIds = new List<int>();
            VirtualCCHelper.filterStr = string.Empty;
            InputField input = filterStrGameObject.GetComponent<InputField>();
            input.text = string.Empty;
            DataFilterSignal.Dispatch();
        }

        /// <summary>
        /// Opens the info dialog on the highlighted project. Its OK handler appends the returned
        /// info only when isEdit is false, then saves the whole category list and rebuilds the
        /// rows.
        /// </summary>
        public void onEditButtonClicked() {
            if (preProjectCategoryInfo != null) {
                // Dialog显示
                CCMainProjectInfoView dialog = projectInfoViewGameObject.GetComponent<CCMainProjectInfoView>();
                dialog.showDialog("客户信息", preProjectCategoryInfo, true);
                dialog.removeAllDelegate();
                dialog.onOkButton += delegate(GALSARENProjectCategoryInfo projectCategoryInfo, bool isEdit) {
                    if (!isEdit) {
                        // 添加话题
                        VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Add(projectCategoryInfo);
                    }
                    VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
                    InitProduce();
                };
            } else {
                CCMainNoticeView dialog = noticeViewGameObject.GetComponent<CCMainNoticeView>();
                dialog.showDialog("提示", "没有选中项目", 1);
            }
        }

        /// <summary>
        /// Deletes VirtualCCHelper.currentProjectCategory after confirmation; the row click handler
        /// assigns it together with preProjectCategoryInfo, which is what is null-checked here.
        /// </summary>
        public void onDeleteButtonClicked() {
            if (preProjectCategoryInfo != null) {
                // Dialog显示
                CCMainConfirmView dialog = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                dialog.showDialog("提示", string.Format("确定删除项目“{0}”吗?", VirtualCCHelper.currentProjectCategory.Name));
                dialog.removeAllDelegate();
                dialog.onOkButton += delegate () {
                    // Order of steps: each map's files are removed first, then the project's
                    // sub-folder, then the entry is removed and saved. currentProjectCategory is
                    // cleared last, so InitProduce re-selects the top row.
                    foreach (var mapInfo in VirtualCCHelper.currentProjectCategory.productList) {
                        mapInfo.DeleteFiles();
                    }
                    // Folder is JsonFolderPath/<sub-dir>/; Delete(true) removes it together with
                    // all its contents.
                    var folder = VirtualCCHelper.JsonFolderPath + @"/" + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/"; ;
                    if (System.IO.Directory.Exists(folder)) {
                        System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(folder);
                        directory.Delete(true);
                    }
                    // 删除当前项目
                    VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Remove(VirtualCCHelper.currentProjectCategory);
                    VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
                    VirtualCCHelper.currentProjectCategory = null;
                    InitProduce();
                };
            } else {
                CCMainNoticeView dialog = noticeViewGameObject.GetComponent<CCMainNoticeView>();
                dialog.showDialog("提示", "没有选中项目", 1);
            }
        }

        public void onCreateButtonClicked() {
            // A new project is stamped with the current local time as text and shown in the dialog
            // in create mode.
            GALSARENProjectCategoryInfo tempProjectCategoryInfo = new GALSARENProjectCategoryInfo();
            tempProjectCategoryInfo.dateTime = DateTime.Now.ToString();

            CCMainProjectInfoView dialog = projectInfoViewGameObject.GetComponent<CCMainProjectInfoView>();
            dialog.showDialog("客户信息", tempProjectCategoryInfo, false);
            dialog.removeAllDelegate();
            dialog.onOkButton += delegate(GALSARENProjectCategoryInfo projectCategoryInfo, bool isEdit) {
                // The new Id is one more than the largest existing Id: with Ids 2, 5 and 3 the
                // project gets 6, and with an empty list it gets 1. It is written to
                // tempProjectCategoryInfo, the object that was handed to the dialog.
                int max = 0;
                foreach (var item in VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList) {
                    if (item.Id > max) {
                        max = item.Id;
                    }
                }
                tempProjectCategoryInfo.Id = max + 1;
                if (!isEdit) {
                    // 添加话题
                    VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Add(projectCategoryInfo);
                    //创建文件夹
                    var folder = VirtualCCHelper.JsonFolderPath + projectCategoryInfo.getSubDirName() + "/";
                    if (!System.IO.Directory.Exists(folder)) {
                        System.IO.Directory.CreateDirectory(folder);
                    }
                }
                VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
                InitProduce();
            };
        }

        /// <summary>
        /// 左菜单
        /// </summary>
        private void InitProduce() {
            // Rebuilds the whole list: running coroutines are stopped, old rows destroyed, then
            // one row is made per project. Nothing happens while
            // VirtualCCHelper.ProductCategoryInfoData is null.
            if (VirtualCCHelper.ProductCategoryInfoData == null) {
                return;
            }
            StopAllCoroutines();

            // Children are destroyed from the last index down; Unity defers Destroy to the end of
            // the frame, so old rows remain in the hierarchy until then.
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--) {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }
            // After the old rows are dropped, Unity is asked to unload assets no longer
            // referenced, and a garbage collection is forced.
            UnityEngine.Resources.UnloadUnusedAssets();
            GC.Collect();
            int itemCount = 0;
            // Walks the list backwards, so the last project becomes the first row: projects A, B,
            // C appear as C, B, A.
            for (int i = VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Count - 1; i >= 0; i--) {
                var categoryInfo = VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList[i];
                var item = Instantiate(_itemPrefab) as GameObject;
                item.name = "Item-" + categoryInfo.Id;
                item.transform.SetParent(TargetGroup.transform);
                // SetParent keeps world position and scale by default, so local scale is reset to
                // 1 to cancel the parent's scaling.
                item.transform.localScale = new Vector3(1, 1, 1);
                TelviMexLeftMgrItemView leftMgrItem = item.GetComponent<TelviMexLeftMgrItemView>();
                leftMgrItem.initItem(categoryInfo);
                // Row click handler. It restores the previous row's colors, records this project
                // as highlighted and current, and shows its name and telephone. It then paints the
                // row button orange (254, 123, 79) with white texts and raises the filter signal.
                leftMgrItem.onItemButton += delegate (GALSARENProjectCategoryInfo projectCategoryInfo) {
                    if (preGameObject != null) {
                        preGameObject.GetComponent<Image>().color = Color.white;

                        preGameObject.transform.Find("Text").GetComponent<Text>().color = Color.black;
                        preGameObject.transform.Find("InfoText").GetComponent<Text>().color = Color.gray;
                    }
                    preProjectCategoryInfo = projectCategoryInfo;
                    customInfoGameObject.GetComponent<Text>().text =
                        String.Format("客户信息:{0} {1}", preProjectCategoryInfo.Name, preProjectCategoryInfo.Telephone);
                    preGameObject = leftMgrItem.itemButtonGameObject;
                    preGameObject.GetComponent<Image>().color = new Color((float)254 / 255, (float)123 / 255, (float)79 / 255, 1);

                    var textsComponent = preGameObject.GetComponentsInChildren<Text>();
                    foreach (var textComponent in textsComponent) {
                        textComponent.color = Color.white;
                    }
                    VirtualCCHelper.currentProjectCategory = projectCategoryInfo;
                    DataFilterSignal.Dispatch();
                };

                // Row delete handler. After confirmation it removes the project's map files and
                // its entry and saves. It clears currentProjectCategory only when it was this
                // project, then rebuilds the list.
                leftMgrItem.onDeleteButton += delegate (GALSARENProjectCategoryInfo projectCategoryInfo) {
                    CCMainConfirmView dialog = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                    dialog.showDialog("提示", string.Format("确定删除{0}吗?", projectCategoryInfo.Name));
                    dialog.removeAllDelegate();
                    dialog.onOkButton += delegate () {
                        foreach (var mapInfo in projectCategoryInfo.productList) {
                            mapInfo.DeleteFiles();
                        }
                        VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Remove(projectCategoryInfo);
                        VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
                        if (VirtualCCHelper.currentProjectCategory == projectCategoryInfo) {
                            VirtualCCHelper.currentProjectCategory = null;
                        }
                        InitProduce();
                    };

                };
                // The stored dateTime text is parsed back with Convert.ToDateTime and shown in
                // MM.dd form before the project name.
                DateTime createTime = System.Convert.ToDateTime(categoryInfo.dateTime);
                item.GetComponentInChildren<Text>().text =
                    String.Format("{0} {1}", createTime.ToString("MM.dd"), categoryInfo.Name);

                // Counts sent maps by checking only the first local order whose OrderName equals
                // each MapName. With 3 maps of which one has a SendSuccess order, the label shows
                // 1/3.
                int allOrderNum = categoryInfo.productList.Count;
                int sendedOrderNum = 0;
                foreach (var mapInfo in categoryInfo.productList) {
                    GALSARENOrderInfo _orderInfo = null;
                    foreach (var localOrder in VirtualCCHelper.OrderDB.LocalOrderList) {
                        if (localOrder.OrderName == mapInfo.MapName) {
                            _orderInfo = localOrder;
                            if (_orderInfo.OrderStatus == CCOrderStatus.SendSuccess)
                                sendedOrderNum++;
                            break;
                        }
                    }
                }
                leftMgrItem.orderInfoGameObject.GetComponentInChildren<Text>().text =
                    String.Format("已发送{0}/{1}", sendedOrderNum, allOrderNum);

                //初始化选中
                if (VirtualCCHelper.currentProjectCategory == null) {
                    if (itemCount == 0) {
                        leftMgrItem.onItemButtonClicked();
                    }
                } else if (categoryInfo == VirtualCCHelper.currentProjectCategory) {
                    leftMgrItem.onItemButtonClicked();
                }
                itemCount++;
            }
            //此时数据为空
            if (itemCount == 0) {
                preProjectCategoryInfo = null;
                customInfoGameObject.GetComponent<Text>().text =
                    String.Format("客户信息:{0} {1}", string.Empty, string.Empty);
                DataFilterSignal.Dispatch();
            }
        }

        /// <summary>
        /// Tree-item selection: paints the item's TreeViewButton orange, uses the ids returned by
        /// its TreeViewItem as the id filter, clears the text filter and its input box, and raises
        /// the filter signal.
        /// </summary>
        private void CallBack(GameObject item) {
            if (preGameObject != null) {
                preGameObject.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            //设置背景颜色
            item.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1, 0.4336f, 0, 1);
            //得到选中按钮附神节点Ccid 
            int currentCcId = item.transform.GetComponent<TreeViewItem>().CcID;
            Debug.Log("点击了 " + item.transform.Find("TreeViewText").GetComponent<Text>().text + "    ccid:" + currentCcId);

            preGameObject = item;
            VirtualCCHelper.filterIds = item.transform.GetComponent<TreeViewItem>().GetCurrentIds();
            VirtualCCHelper.filterStr = string.Empty;
            InputField input = filterStrGameObject.GetComponent<InputField>();
            input.text = string.Empty;
            DataFilterSignal.Dispatch();
        }
    }
}
