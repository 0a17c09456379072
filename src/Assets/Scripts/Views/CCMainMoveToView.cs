/*
 * Moves a set of designs into another category, both on disk and in the in-memory category lists.
 * InitProduce instantiates the prefabs that Init loads, so Init has to run first; the mediator
 * calls it on registration. showDialog fills the list with project categories when
 * VirtualCCHelper.type is 1 or with product categories when it is 2, and clicking an item
 * highlights it and records it as the target. OK hides the dialog and calls moveToItem, which
 * copies each design's files under a free name, deletes the originals, moves the object between
 * productList collections, saves the category data and dispatches a load signal. Cancel only hides
 * the dialog.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCMainMoveToView : strange.extensions.mediation.impl.View
    {
        public GameObject dialogBgGameObject;
        public GameObject moveToDialogGameObject;
        public GameObject TargetGroup;
        private UnityEngine.Object _itemPrefabProject;
        private UnityEngine.Object _itemPrefabProduct;
        /// <summary>
        /// The highlighted project button, restored to its unselected colors when another project
        /// item is clicked; preGameObjectProduct plays the same role for product items.
        /// </summary>
        private GameObject preGameObjectProject;
        private GameObject preGameObjectProduct;
        /// <summary>
        /// The target chosen in the current opening; moveToItem does nothing for the active type
        /// while the matching target is null.
        /// </summary>
        private GALSARENProjectCategoryInfo preProjectCategoryInfo;
        private GALSARENProductCategoryInfo preProductCategoryInfo;

        /// <summary>
        /// ms_Main_DataLoad is dispatched after a product move, and ms_Main_ProjectDataLoad after a
        /// project move.
        /// </summary>
        [CCInject]
        public MS_Main_DataLoad ms_Main_DataLoad { get; set; }
        [CCInject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        /// <summary>
        /// moveToItem iterates this list while removing the same objects from the source
        /// productList, so it must be a different list from that productList, or the foreach
        /// throws.
        /// </summary>
        public List<GALSARENMapInfo> mapInfos;

        internal void Init()
        {
            this._itemPrefabProject = Resources.Load("Prefab/UI/ProjectLeftMgrItem", typeof(GameObject));
            this._itemPrefabProduct = Resources.Load("Prefab/UI/ProductLeftMgrItem", typeof(GameObject));
        }

        /// <summary>
        /// mapInfos is kept until OK, and moveToItem walks that same list. The target chosen in an
        /// earlier opening is forgotten, so each opening starts with none.
        /// </summary>
        public void showDialog(List<GALSARENMapInfo> theMapInfos)
        {
            mapInfos = theMapInfos;
            preProjectCategoryInfo = null;
            preProductCategoryInfo = null;
            dialogBgGameObject.SetActive(true);
            moveToDialogGameObject.SetActive(true);
            // The list is rebuilt on every opening, so it reflects the current categories and
            // type.
            InitProduce();
        }

        public void onOkButtonClicked()
        {
            dialogBgGameObject.SetActive(false);
            moveToDialogGameObject.SetActive(false);
            // The dialog is hidden before the move, so it stays closed even if moveToItem throws
            // partway through.
            moveToItem();
        }

        public void onCancelButtonClicked()
        {
            dialogBgGameObject.SetActive(false);
            moveToDialogGameObject.SetActive(false);
        }

        void InitProduce()
        {
            // Without product category data, the old list is left as it was, whatever the type.
            if (VirtualCCHelper.ProductCategoryInfoData == null) return;
            Debug.Log("CCProductsMgrView InitProduce");
            //清空
            for (var i = this.TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                // Destroy is deferred to the end of the frame, so walking from the last index down
                // removes every child.
                Destroy(this.TargetGroup.transform.GetChild(i).gameObject);
            }
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            // type chooses the list: 1 shows project categories and 2 shows product categories;
            // any other value leaves the list cleared and empty.
            if (VirtualCCHelper.type == 1)
            {
                foreach (GALSARENProjectCategoryInfo item in VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList)
                {
                    GameObject go = Instantiate(this._itemPrefabProject) as GameObject;
                    go.name = "Item-" + item.Id;
                    go.transform.SetParent(this.TargetGroup.transform);
                    go.transform.localScale = Vector3.one;
                    TelviMexLeftMgrItemView leftMgrItem = go.GetComponent<TelviMexLeftMgrItemView>();
                    leftMgrItem.initItem(item);
                    // Project items highlight differently from product items: the previous item
                    // gets a white background, black "Text" and gray "InfoText" (both found by
                    // child name), while the new item turns every child Text white.
                    leftMgrItem.onItemButton += delegate (GALSARENProjectCategoryInfo projectCategoryInfo)
                    {
                        if (this.preGameObjectProject != null)
                        {
                            this.preGameObjectProject.GetComponent<Image>().color = Color.white;
                            Text name = this.preGameObjectProject.transform.Find("Text").GetComponent<Text>();
                            name.color = Color.black;
                            Text info = this.preGameObjectProject.transform.Find("InfoText").GetComponent<Text>();
                            info.color = Color.gray;
                        }

                        this.preGameObjectProject = leftMgrItem.itemButtonGameObject;
                        this.preGameObjectProject.GetComponent<Image>().color = new Color(254 / 255f, 123 / 255f, 79 / 255f);
                        Text[] texts = this.preGameObjectProject.GetComponentsInChildren<Text>();
                        foreach (Text text in texts)
                        {
                            text.color = Color.white;
                        }
                        this.preProjectCategoryInfo = projectCategoryInfo;
                    };
                    // Convert.ToDateTime parses with the current culture and throws on a string it
                    // cannot parse, which stops the remaining items from being built. The label is
                    // the month and day as MM.dd, a space, then the category name.
                    DateTime dateTime = Convert.ToDateTime(item.dateTime);
                    go.GetComponentInChildren<Text>().text = string.Format("{0} {1}", dateTime.ToString("MM.dd"), item.Name);
                    leftMgrItem.orderInfoGameObject.SetActive(false);
                }
            }
            else if (VirtualCCHelper.type == 2)
            {
                foreach (GALSARENProductCategoryInfo item in VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList)
                {
                    GameObject go = Instantiate(this._itemPrefabProduct) as GameObject;
                    go.name = "Item-" + item.Id;
                    go.transform.SetParent(this.TargetGroup.transform);
                    go.transform.localScale = Vector3.one;
                    CCLeftMgrItemView leftMgrItem = go.GetComponent<CCLeftMgrItemView>();
                    leftMgrItem.initItem(item);
                    // This follows the same single-highlight rule as the project branch, but only
                    // the first child Text is recolored.
                    leftMgrItem.onItemButton += delegate (GALSARENProductCategoryInfo productCategoryInfo)
                    {
                        if (this.preGameObjectProduct != null)
                        {
                            this.preGameObjectProduct.GetComponent<Image>().color = Color.white;
                            this.preGameObjectProduct.GetComponentInChildren<Text>().color = Color.black;
                        }

                        this.preGameObjectProduct = leftMgrItem.itemButtonGameObject;
                        this.preGameObjectProduct.GetComponent<Image>().color = new Color(254 / 255f, 123 / 255f, 79 / 255f);
                        this.preGameObjectProduct.GetComponentInChildren<Text>().color = Color.white;
                        this.preProductCategoryInfo = item;
                    };
                    go.GetComponentInChildren<Text>().text = item.Name;
                    leftMgrItem.operationButtonGameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// For each design, copies the main file and its four companions (.png, L.png, CCData,
        /// WHData) to a free name in the target, then deletes the originals. Every companion must
        /// exist or File.Copy throws, stopping the loop with earlier items already moved; those are
        /// still synced and reloaded. Nothing happens until a target category is chosen in this
        /// opening of the dialog.
        /// </summary>
        public void moveToItem()
        {
            if (VirtualCCHelper.type == 1)
            {
                if (this.preProjectCategoryInfo != null)
                {

                    try
                    {
                        foreach (GALSARENMapInfo mapInfo in mapInfos)
                        {
                            /*保存到指定目录*/
                            string name = mapInfo.MapName;
                            // The source is in the current project category's sub-folder, and the
                            // target is in the chosen category's sub-folder under a name that
                            // getAvailableName found free there.
                            string oldPath = VirtualCCHelper.JsonFolderPath + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + name;

                            string preProjectId = preProjectCategoryInfo.getSubDirName();
                            // The free name is looked up before the folder may be created;
                            // File.Exists returns false in a missing folder, so the first
                            // candidate is used.
                            string availableName = getAvailableName(VirtualCCHelper.JsonFolderPath + preProjectId + "/", name);
                            string path = VirtualCCHelper.JsonFolderPath + preProjectId + "/" + availableName;
                            string dirName = VirtualCCHelper.JsonFolderPath + preProjectId + "/";
                            // CreateDirectory also creates any missing parent folders; without the
                            // target folder, File.Copy would throw.
                            if (!Directory.Exists(dirName))
                            {
                                Directory.CreateDirectory(dirName);
                            }

                            // All five copies come before any delete, so a failing copy leaves the
                            // originals in place, while the files already copied stay in the
                            // target.
                            File.Copy(oldPath, path);
                            File.Copy(oldPath + ".png", path + ".png");
                            File.Copy(oldPath + "L.png", path + "L.png");
                            File.Copy(oldPath + "CCData", path + "CCData");
                            File.Copy(oldPath + "WHData", path + "WHData");
                            //删除相关文件
                            string file_path = oldPath;
                            string image_path = oldPath + ".png";
                            string image_path1 = oldPath + "L.png";
                            string data_path = oldPath + "CCData";
                            string whdata_path = oldPath + "WHData";
                            // FileInfo.Delete does nothing for a missing file, but each original
                            // exists here because its copy just succeeded.
                            FileInfo t = new FileInfo(file_path);
                            t.Delete();
                            FileInfo t1 = new FileInfo(image_path);
                            t1.Delete();
                            FileInfo t2 = new FileInfo(image_path1);
                            t2.Delete();
                            FileInfo t3 = new FileInfo(data_path);
                            t3.Delete();
                            FileInfo t4 = new FileInfo(whdata_path);
                            t4.Delete();
                            // The in-memory entry changes only after its files have moved: it
                            // takes the new name, leaves the source list and gets its MapID from
                            // NextMapID over the target list before it is added, so it is not
                            // counted in that list.
                            mapInfo.MapName = availableName;
                            VirtualCCHelper.currentProjectCategory.productList.Remove(mapInfo);
                            mapInfo.MapID = GALSARENMapInfo.NextMapID(this.preProjectCategoryInfo.productList);
                            this.preProjectCategoryInfo.productList.Add(mapInfo);
                        }
                    }
                    finally
                    {
                        // The category data is synced and a reload signal is dispatched once, after
                        // the items are moved, also when a copy throws partway through.
                        VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
                        ms_Main_ProjectDataLoad.Dispatch();
                    }
                }
            }
            else if (VirtualCCHelper.type == 2)
            {
                if (this.preProductCategoryInfo != null)
                {
                    try
                    {
                        foreach (GALSARENMapInfo mapInfo in mapInfos)
                        {
                            /*保存到指定目录*/
                            string name = mapInfo.MapName;
                            // For type 2, source and target share JsonFolderPath, so the files
                            // stay in one folder and only the name changes; the category change
                            // lives only in productList membership and the synced data.
                            string oldPath = VirtualCCHelper.JsonFolderPath + name;

                            // Example: moving "Room" within the one folder yields "Room-1", or the
                            // next number not yet taken.
                            string availableName = getAvailableName(VirtualCCHelper.JsonFolderPath, name);
                            string path = VirtualCCHelper.JsonFolderPath + availableName;

                            File.Copy(oldPath, path);
                            File.Copy(oldPath + ".png", path + ".png");
                            File.Copy(oldPath + "L.png", path + "L.png");
                            File.Copy(oldPath + "CCData", path + "CCData");
                            File.Copy(oldPath + "WHData", path + "WHData");
                            //删除相关文件
                            string file_path = oldPath;
                            string image_path = oldPath + ".png";
                            string image_path1 = oldPath + "L.png";
                            string data_path = oldPath + "CCData";
                            string whdata_path = oldPath + "WHData";
                            FileInfo t = new FileInfo(file_path);
                            t.Delete();
                            FileInfo t1 = new FileInfo(image_path);
                            t1.Delete();
                            FileInfo t2 = new FileInfo(image_path1);
                            t2.Delete();
                            FileInfo t3 = new FileInfo(data_path);
                            t3.Delete();
                            FileInfo t4 = new FileInfo(whdata_path);
                            t4.Delete();
                            mapInfo.MapName = availableName;
                            VirtualCCHelper.currentProductCategory.productList.Remove(mapInfo);
                            mapInfo.MapID = GALSARENMapInfo.NextMapID(this.preProductCategoryInfo.productList);
                            this.preProductCategoryInfo.productList.Add(mapInfo);
                        }
                    }
                    finally
                    {
                        // As in the project branch, the data is synced and ms_Main_DataLoad is
                        // dispatched once, even after a failed copy.
                        VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
                        ms_Main_DataLoad.Dispatch();
                    }
                }
            }
        }

        /// <summary>
        /// Builds a base from refName and counts up from its numeric suffix until dir has no file
        /// with that name. A name ending in a dash and a number keeps everything through the last
        /// dash and starts above that number; any other name gets a dash appended and starts at 1.
        /// Example: "Room-2" tries Room-3, Room-4 and so on; "Room" tries Room-1; "a-b" has no
        /// numeric suffix and gives a-b-1. Only the main file is checked, not its companions.
        /// </summary>
        string getAvailableName(string dir, string refName)
        {
            string availableName;
            int fi = 0;
            string[] splitStrs = refName.Split('-');
            string newMapName;
            if (splitStrs.Count() > 1 && int.TryParse(splitStrs.Last(), out fi))
            {
                newMapName = refName.Substring(0, refName.LastIndexOf('-') + 1);
            }
            else
            {
                fi = 0;
                newMapName = refName + "-";
            }
            // The loop always increments at least once, so the input name itself is never
            // returned, even when it is free.
            do
            {
                fi++;
                availableName = newMapName + fi;
            }
            while (File.Exists(dir + availableName));
            return availableName;
        }
    }
}
