/*
 * Drives a main screen that switches between two lists of entries: type 1 works on the current
 * project category, whose files sit in a subfolder, and type 2 on the current product category,
 * whose files sit directly in JsonFolderPath. Button handlers import, copy, rename, delete, move
 * and order entries. Each entry is backed by five files (the base name plus ".png", "L.png",
 * "CCData" and "WHData"), so the file operations move all five together and then add or remove a
 * GALSARENMapInfo in the matching list. Shared state lives on the static VirtualCCHelper: the
 * type, both current categories, the folder paths and the select mode. Most list changes end by
 * dispatching ProjectDataLoad or ProductDataLoad so that listeners rebuild the screen. Init must
 * run first, because it loads the preview prefab, wires the close button and slider, and starts
 * the delayed choice of the first tab.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.IO;
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// A StrangeIoC View whose outward messages are the two signals below. Handlers here that
    /// change a list dispatch one of them after the data and files are updated, not before.
    /// </summary>
    public class CCMainView : strange.extensions.mediation.impl.View
    {
        #region Signal Define
        /// <summary>
        /// Carries no payload. It is dispatched after the product (type 2) list changes, when the
        /// type 2 tab is first shown, on refresh, and on cancel.
        /// </summary>
        public Signal ProductDataLoad = new Signal();
        /// <summary>
        /// Carries no payload. It is dispatched after the project (type 1) list changes, when the
        /// type 1 tab is first shown, on refresh, on cancel, and after an order is started.
        /// </summary>
        public Signal ProjectDataLoad = new Signal();

        #endregion

        #region Project
        /// <summary>
        /// Container for the type 1 list; onType1ButtonClicked shows it and onType2ButtonClicked
        /// hides it.
        /// </summary>
        public GameObject projectGameObject;
        #endregion

        #region Map
        /// <summary>
        /// Container for the type 2 list, shown and hidden opposite to projectGameObject.
        /// </summary>
        public GameObject mapGameObject;
        #endregion

        public GameObject projectButtonGameObject;
        public GameObject mapButtonGameObject;

        /// <summary>
        /// Set to true by Init and by both select buttons, and set to false by
        /// onCancelButtonClicked.
        /// </summary>
        public bool isSelect = false;

        /// <summary>
        /// The product bars are swapped by the select and cancel handlers: select hides this one
        /// and shows topRight1GameObject_product, and cancel reverses that.
        /// </summary>
        public GameObject topRightGameObject_product;
        public GameObject topRight1GameObject_product;
        public GameObject topRightGameObject_project;

        public GameObject moveToViewGameObject;
        public GameObject renameViewGameObject;
        public GameObject getnameViewGameObject;
        public GameObject noticeViewGameObject;
        public GameObject confirmViewGameObject;
        public GameObject mineViewGameObject;
        public GameObject orderUIGameObject;
        public GameObject SendOrderBtnObj, importGameObject, ShowObject;

        public Button CloseShowBtn;
        public Slider SliderBtn;
        public GridLayoutGroup GridLayoutGroup;
        public GameObject ShowObjectGroup;
        /// <summary>
        /// Loaded once in Init; DoOpenShowPanel instantiates it once per entry, so Init must have
        /// run before the panel opens.
        /// </summary>
        UnityEngine.Object _showItemPrefab;

        /// <summary>
        /// Both flags start true in Init, so the first switch to each tab always dispatches its
        /// load signal, even when a category is already chosen. They are cleared after that
        /// dispatch, so later switches reuse the loaded list unless no category is selected.
        /// </summary>
        private bool needRefreshProject = false;
        private bool needRefreshProduct = false;
        public Button sendOrderBtn;
        /// <summary>
        /// 当界面初始化完毕时触发
        /// </summary>         
        internal void Init()
        {
            // Publishes this screen on the static helper and clears ConfirmGUI, so other code that
            // reads these fields sees the main screen as the active one.
            VirtualCCHelper.MainGUI = this.gameObject;
            VirtualCCHelper.ConfirmGUI = null;

            //初始化为非“选中状态”
            VirtualCCHelper.MainItemSelectMode = false;
            this.isSelect = true;

            needRefreshProject = true;
            needRefreshProduct = true;

            // Resources.Load returns null if the asset is missing; the later Instantiate would
            // then fail for every preview item.
            _showItemPrefab = UnityEngine.Resources.Load("Prefab/UI/ShowItem1", typeof(GameObject));

            CloseShowBtn.onClick.AddListener(() =>
            {
                DoCloseShowPanel();
            });

            SliderBtn.onValueChanged.AddListener(value => {
                SliderValueChange(value);
            });

            // The listener is attached first, so restoring the saved value fires onValueChanged
            // and SliderValueChange resizes the grid. Unity raises the event only when the value
            // actually changes, so if the saved value equals the slider's current value, the grid
            // keeps its scene cell size.
            SliderBtn.value = PlayerPrefs.GetFloat("ShowDraw", 0);
            ShowObject.SetActive(false);
            // The tab choice is deferred to a coroutine rather than made inside Init.
            StartCoroutine(LoadData());
        }

        private IEnumerator LoadData()
        {
            // Waits 0.2 seconds of scaled game time before any load signal is dispatched.
            yield return new WaitForSeconds(0.2f);
            // Any type value other than 1, including 2 or an unset 0, opens the type 2 tab.
            if (VirtualCCHelper.type == 1)
            {
                onType1ButtonClicked();
            }
            else {
                onType2ButtonClicked();
            }
            yield return null;
        }

        /// <summary>
        /// Maps the slider's 0–1 value linearly onto the cell size. For example, 0.5 gives 520 +
        /// 0.5 × 1400 = 1220 by 390 + 0.5 × 1050 = 915. Both end points are 4:3, so every value
        /// keeps a 4:3 cell.
        /// </summary>
        private void SliderValueChange(float value)
        {
            // Saved under "ShowDraw", which Init reads back with a default of 0 (the smallest
            // cells).
            PlayerPrefs.SetFloat("ShowDraw", value);
            var min0 = 520f;
            var min1 = 390f;

            var max0 = 1920f;
            var max1 = 1440f;

            GridLayoutGroup.cellSize = new Vector2(min0 + value * (max0 - min0), min1 + value * (max1 - min1));
        }

        /// <summary>
        /// Removes every preview item, then hides the panel. Destroy takes effect at the end of the
        /// frame, so walking the children from the last index down reads a stable childCount.
        /// </summary>
        private void DoCloseShowPanel()
        {
            for (int i = ShowObjectGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(ShowObjectGroup.transform.GetChild(i).gameObject);
            }
            ShowObject.SetActive(false);
        }

        /// <summary>
        /// Clears any earlier previews, then adds one item per entry of
        /// currentProjectCategory.productList, whatever the current type is. A null
        /// currentProjectCategory throws before the per-item try is reached.
        /// </summary>
        public void DoOpenShowPanel()
        {
            ShowObject.SetActive(true);
            for (int i = ShowObjectGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(ShowObjectGroup.transform.GetChild(i).gameObject);
            }

            Debug.Log("Start: " + Time.realtimeSinceStartup);

            // Each entry is built inside its own try, so an exception for one entry skips only
            // that entry and the loop continues with the next.
            VirtualCCHelper.currentProjectCategory.productList.ForEach(x =>
            {
                try
                {
                    var item = Instantiate(_showItemPrefab) as GameObject;
                    item.name = "Item-" + x.MapName;
                    // SetParent keeps the world transform by default, which can change the item's
                    // scale under a scaled canvas; the next line resets it to 1.
                    item.transform.SetParent(ShowObjectGroup.transform);
                    item.transform.localScale = Vector3.one;

                    // The texture goes into the RawImage on the item's first child, so the prefab
                    // must have that child first.
                    var im = item.transform.GetChild(0).GetComponent<RawImage>();
                    StartCoroutine(LoadSprite(im, string.Format("{0}/{1}", VirtualCCHelper.currentProjectCategory.getSubDirName(), x.MapName)));

                    Debug.Log("End path: " + Time.realtimeSinceStartup);
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Loads a local PNG through the legacy WWW class. On any error the RawImage keeps whatever
        /// texture it had, so a missing file leaves the prefab's default image.
        /// </summary>
        private IEnumerator LoadSprite(RawImage spriteImage, string path)
        {
            path = "file://" + VirtualCCHelper.JsonFolderPath + path + "L.png";
            WWW www = new WWW(path);
            yield return www;//等待加载是否完成
            if (www != null && string.IsNullOrEmpty(www.error))
            {
                var texture2d = www.texture;
                spriteImage.texture = www.texture;
            }
        }


        /// <summary>
        /// Shows content under a fixed title in the notice dialog; the 1f argument is passed
        /// through unchanged to CCMainNoticeView.
        /// </summary>
        private void ShowNotice(string content)
        {
            var mainNoticeView = noticeViewGameObject.GetComponent<CCMainNoticeView>();
            mainNoticeView.showDialog("提示", content, 1f);
        }

        /// <summary>
        /// Acts only for type 1. It takes every entry in the current project list that has no local
        /// order with the same name, or whose order status is not SendSuccess. The entries'
        /// selected flags are not consulted.
        /// </summary>
        public void onSendOrderButtonClicked()
        {
            if (VirtualCCHelper.type == 1)
            {
                List<GALSARENMapInfo> selectedMapInfos = new List<GALSARENMapInfo>();
                VirtualCCHelper.currentProjectCategory.productList.ForEach(x =>
                {
                    // FirstOrDefault uses the first order whose OrderName matches. The "as" cast
                    // turns an order of another type into null, so such an entry counts as having
                    // no order and is included.
                    var orderInfo = (from item in VirtualCCHelper.OrderDB.LocalOrderList where item.OrderName == x.MapName select item).FirstOrDefault() as GALSARENOrderInfo;
                    if (orderInfo != null)
                    {
                        if (orderInfo.OrderStatus != CCOrderStatus.SendSuccess)
                        {
                            selectedMapInfos.Add(x);
                        }
                    }
                    else {
                        selectedMapInfos.Add(x);
                    }
                });

                // An empty result shows a notice and opens nothing.
                if (selectedMapInfos.Count > 0)
                {
                    List<GALSARENMapInfo> selectedMapInfos2 = new List<GALSARENMapInfo>();
                    // Checks the candidates against the order list a second time; only when this
                    // pass still finds entries is the order screen opened.
                    foreach (GALSARENMapInfo mapInfo in selectedMapInfos)
                    {
                        var orderInfo = (from x in VirtualCCHelper.OrderDB.LocalOrderList where x.OrderName == mapInfo.MapName select x).FirstOrDefault() as GALSARENOrderInfo;
                        if (orderInfo != null)
                        {
                            if (orderInfo.OrderStatus != CCOrderStatus.SendSuccess)
                            {
                                selectedMapInfos2.Add(mapInfo);
                            }
                        }
                        else
                        {
                            selectedMapInfos2.Add(mapInfo);
                        }
                    }

                    if (selectedMapInfos2.Count > 0)
                    {
                        orderUIGameObject.SetActive(true);
                        var ccUISaveView = orderUIGameObject.GetComponent<CCUISaveView>();
                        // The list is handed over before FillUserInfo runs, so the save view has
                        // its entries when it fills in the user details.
                        ccUISaveView.selectedMapInfos = selectedMapInfos;
                        ccUISaveView.FillUserInfo();
                        // Clears the selected flag on each entry handed to the order screen; the
                        // dispatch that follows redraws the list without those marks.
                        foreach (GALSARENMapInfo mapInfo in selectedMapInfos)
                        {
                            mapInfo.selected = false;
                        }
                        ProjectDataLoad.Dispatch();
                    }
                    else
                    {
                        ShowNotice("请选择没有发送订单成功的产品");
                    }
                }
                else
                {
                    ShowNotice("没有选择操作窗型");
                }
            }
        }

        /// <summary>
        /// 点击刷新按钮时执行
        /// </summary>
        public void onRefreshButtonClicked()
        {
            // Reloads only the list of the current tab; any other type value does nothing.
            if (VirtualCCHelper.type == 1)
            {
                ProjectDataLoad.Dispatch();
            }
            else if (VirtualCCHelper.type == 2)
            {
                ProductDataLoad.Dispatch();
            }
        }


        /// <summary>
        /// 点击导入按钮时执行
        /// </summary>
        public void onImportButtonClicked()
        {
            // Import always targets the project list, whatever the current type is, and needs a
            // current project category. Without one, the else branch shows one of two notices,
            // depending on whether any project category exists at all.
            if (VirtualCCHelper.currentProjectCategory != null)
            {
                var mainImportView = importGameObject.GetComponent<CCMainImportView>();
                mainImportView.showDialog("导入");
                // Earlier handlers are cleared before the new one is added, so a dialog reused
                // across openings runs only this handler on OK.
                mainImportView.removeAllDelegate();
                mainImportView.onOkButton += delegate (List<GALSARENMapInfo> mapInfos)
                {
                    foreach (GALSARENMapInfo mapInfo in mapInfos)
                    {
                        // The base name is the category name plus the current time to the second.
                        // Two imports in the same second get the same base name, and
                        // getAvailableName then adds a suffix.
                        string refName = VirtualCCHelper.currentProjectCategory.Name + "-" + String.Format("{0:yyyy-MMdd-HHmmss}", DateTime.Now);

                        string refpath = mapInfo.MapName;
                        // The source path has no subfolder: imported entries are read from the
                        // JsonFolderPath root, where type 2 entries live, and copied into the
                        // project's subfolder.
                        string refdir = VirtualCCHelper.JsonFolderPath + refpath;

                        string subDirName = VirtualCCHelper.currentProjectCategory.getSubDirName();
                        // The time part "HHmmss" is the last '-' component and parses as an int.
                        // If the base name is taken, the next candidate keeps everything up to the
                        // last '-' and appends that number plus one; for example, a trailing
                        // "093015" becomes "93016", losing the leading zero.
                        string name = getAvailableName(VirtualCCHelper.JsonFolderPath + subDirName + "/", refName);
                        string dir = VirtualCCHelper.JsonFolderPath + subDirName + "/" + name;
                        string folder = VirtualCCHelper.JsonFolderPath + subDirName + "/";
                        // Creates the project subfolder on first use, so copying into a new
                        // category does not fail on a missing directory.
                        if (!Directory.Exists(folder))
                        {
                            Directory.CreateDirectory(folder);
                        }

                        // File.Copy does not overwrite. An existing destination or a missing
                        // source throws, which leaves the files already copied in place and adds
                        // no list entry for this item. Only the base file was checked for a free
                        // name.
                        File.Copy(refdir, dir);
                        File.Copy(refdir + ".png", dir + ".png");
                        File.Copy(refdir + "L.png", dir + "L.png");
                        File.Copy(refdir + "CCData", dir + "CCData");
                        File.Copy(refdir + "WHData", dir + "WHData");

                        // Starts from a copy of the source entry, then replaces the fields that
                        // must differ: the new file name, the project flag, the creation time text
                        // and the id.
                        GALSARENMapInfo mapInfoNew = new GALSARENMapInfo(mapInfo);
                        mapInfoNew.MapName = name;
                        mapInfoNew.isProject = true;
                        mapInfoNew.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");

                        // NextMapID reads the list before this Add, so each entry added in the
                        // loop is seen when the next id is computed.
                        mapInfoNew.MapID = GALSARENMapInfo.NextMapID(VirtualCCHelper.currentProjectCategory.productList);
                        VirtualCCHelper.currentProjectCategory.productList.Add(mapInfoNew);
                    }

                    // The project category data is saved once, after all files are copied, and
                    // only then is the list reloaded.
                    VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();

                    ProjectDataLoad.Dispatch();
                };
            }
            else
            {
                if (VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Count == 0)
                {
                    ShowNotice("请先新建项目");
                }
                else
                {
                    ShowNotice("请先选择操作目录");
                }
            }
        }

        /// <summary>
        /// 点击添加按钮时执行
        /// </summary>
        public void onAddButtonClicked()
        {
            // Add begins a new drawing, so the designer neither reopens nor overwrites the last one.
            VirtualCCHelper.JsonFileName = null;
            // Each branch needs the category of its own type before leaving the screen through
            // LevelSelect. Any other type value does nothing beyond clearing JsonFileName above.
            if (VirtualCCHelper.type == 1)
            {
                if (VirtualCCHelper.currentProjectCategory != null)
                {
                    MtaService.TrackEndPage("Exit_Main_ThinkerX");
                    var levelSelect = GetComponent<LevelSelect>();
                    levelSelect.NextLevel();
                }
                else
                {
                    ShowNotice("请先选择操作目录");
                }
            }
            else if (VirtualCCHelper.type == 2)
            {
                if (VirtualCCHelper.currentProductCategory != null)
                {
                    MtaService.TrackEndPage("Exit_Main_ThinkerX");
                    var levelSelect = GetComponent<LevelSelect>();
                    levelSelect.NextLevel();
                }
                else
                {
                    ShowNotice("请先选择操作目录");
                }
            }
        }

        /// <summary>
        /// 点击选择按钮时执行
        /// </summary>
        public void onProjectSelectButtonClicked()
        {
            // Hides the project top bar, sets the shared select mode to false and reloads the
            // project list so its items redraw.
            topRightGameObject_project.SetActive(false);
            isSelect = true;
            VirtualCCHelper.MainItemSelectMode = false;
            ProjectDataLoad.Dispatch();
        }

        /// <summary>
        /// 点击选择按钮时执行
        /// </summary>
        public void onProductSelectButtonClicked()
        {
            // Swaps the product top bars rather than only hiding one, so cancel has to restore
            // both.
            topRightGameObject_product.SetActive(false);
            topRight1GameObject_product.SetActive(true);
            isSelect = true;
            VirtualCCHelper.MainItemSelectMode = false;
            ProductDataLoad.Dispatch();
        }

        /// <summary>
        /// 点击删除按钮时执行
        /// </summary>
        public void onDeleteButtonClicked()
        {

            // Collects the selected entries and asks for confirmation. The closure captures this
            // list, so OK deletes the entries counted when the dialog opened, even if the
            // selection changed while it was open. An empty selection shows a notice instead.
            if (VirtualCCHelper.type == 1)
            {
                List<GALSARENMapInfo> selectedMapInfos = new List<GALSARENMapInfo>();
                foreach (GALSARENMapInfo mapInfo in VirtualCCHelper.currentProjectCategory.productList)
                {
                    if (mapInfo.selected)
                    {
                        selectedMapInfos.Add(mapInfo);
                    }
                }
                if (selectedMapInfos.Count > 0)
                {
                    var mainConfirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                    mainConfirmView.showDialog("提示", string.Format("确定删除“{0}”个窗型吗?", selectedMapInfos.Count));
                    mainConfirmView.removeAllDelegate();
                    mainConfirmView.onOkButton += delegate ()
                    {
                        foreach (GALSARENMapInfo mapInfo in selectedMapInfos)
                        {
                            // Removes each entry from the list before deleting its files. The
                            // category data is saved once after the loop, and then the list
                            // reloads.
                            VirtualCCHelper.currentProjectCategory.productList.Remove(mapInfo);
                            mapInfo.DeleteFiles();
                        }
                        VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
                        ProjectDataLoad.Dispatch();
                    };
                }
                else
                {
                    ShowNotice("没有选择操作窗型");
                }
            }
            else if (VirtualCCHelper.type == 2)
            {
                // Same flow for the product list, except that it saves the product category data
                // and reloads through ProductDataLoad.
                List<GALSARENMapInfo> selectedMapInfos = new List<GALSARENMapInfo>();
                foreach (GALSARENMapInfo mapInfo in VirtualCCHelper.currentProductCategory.productList)
                {
                    if (mapInfo.selected)
                    {
                        selectedMapInfos.Add(mapInfo);
                    }
                }
                if (selectedMapInfos.Count > 0)
                {
                    var mainConfirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                    mainConfirmView.showDialog("提示", string.Format("确定删除“{0}”个窗型吗?", selectedMapInfos.Count));
                    mainConfirmView.removeAllDelegate();
                    mainConfirmView.onOkButton += delegate ()
                    {
                        foreach (GALSARENMapInfo mapInfo in selectedMapInfos)
                        {
                            VirtualCCHelper.currentProductCategory.productList.Remove(mapInfo);
                            mapInfo.DeleteFiles();
                        }
                        VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
                        ProductDataLoad.Dispatch();
                    };
                }
                else
                {
                    ShowNotice("没有选择操作窗型");
                }
            }

        }

        /// <summary>
        /// 点击复制按钮时执行
        /// </summary>
        public void onCopyButtonClicked()
        {
            // Copies each selected project entry within its category subfolder under a free name.
            // The loop walks selectedMapInfos rather than productList, so adding to productList
            // inside it does not break the enumeration.
            if (VirtualCCHelper.type == 1)
            {
                List<GALSARENMapInfo> selectedMapInfos = new List<GALSARENMapInfo>();
                foreach (GALSARENMapInfo mapInfo in VirtualCCHelper.currentProjectCategory.productList)
                {
                    if (mapInfo.selected)
                    {
                        selectedMapInfos.Add(mapInfo);
                    }
                }
                if (selectedMapInfos.Count > 0)
                {
                    foreach (GALSARENMapInfo mapInfo in selectedMapInfos)
                    {
                        string refpath = mapInfo.MapName;

                        string subDirName = VirtualCCHelper.currentProjectCategory.getSubDirName();
                        string refdir = VirtualCCHelper.JsonFolderPath + subDirName + "/" + refpath;

                        // For example, copying "W1" when "W1" exists gives "W1-1"; copying "W1-1"
                        // when "W1-2" also exists gives "W1-3".
                        string name = getAvailableName(VirtualCCHelper.JsonFolderPath + subDirName + "/", refpath);
                        string dir = VirtualCCHelper.JsonFolderPath + subDirName + "/" + name;
                        string folder = VirtualCCHelper.JsonFolderPath + subDirName + "/";
                        if (!Directory.Exists(folder))
                        {
                            Directory.CreateDirectory(folder);
                        }

                        File.Copy(refdir, dir);
                        File.Copy(refdir + ".png", dir + ".png");
                        File.Copy(refdir + "L.png", dir + "L.png");
                        File.Copy(refdir + "CCData", dir + "CCData");
                        File.Copy(refdir + "WHData", dir + "WHData");

                        GALSARENMapInfo mapInfoNew = new GALSARENMapInfo(mapInfo);
                        mapInfoNew.MapName = name;
                        mapInfoNew.isProject = true;
                        mapInfoNew.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");

                        mapInfoNew.MapID = GALSARENMapInfo.NextMapID(VirtualCCHelper.currentProjectCategory.productList);
                        VirtualCCHelper.currentProjectCategory.productList.Add(mapInfoNew);
                    }

                    // Only the originals are unselected, so after the reload the source entries
                    // are no longer marked.
                    foreach (GALSARENMapInfo mapInfo in selectedMapInfos)
                    {
                        mapInfo.selected = false;
                    }
                    ProjectDataLoad.Dispatch();
                }
                else
                {
                    ShowNotice("没有选择操作窗型");
                }
            }
            else if (VirtualCCHelper.type == 2)
            {
                // Product entries are copied directly inside JsonFolderPath. There is no
                // subfolder, and no directory is created here.
                List<GALSARENMapInfo> selectedMapInfos = new List<GALSARENMapInfo>();
                foreach (GALSARENMapInfo mapInfo in VirtualCCHelper.currentProductCategory.productList)
                {
                    if (mapInfo.selected)
                    {
                        selectedMapInfos.Add(mapInfo);
                    }
                }
                if (selectedMapInfos.Count > 0)
                {
                    foreach (GALSARENMapInfo mapInfo in selectedMapInfos)
                    {
                        string refpath = mapInfo.MapName;
                        string refdir = VirtualCCHelper.JsonFolderPath + refpath;

                        string name = getAvailableName(VirtualCCHelper.JsonFolderPath, refpath);
                        string dir = VirtualCCHelper.JsonFolderPath + name;

                        File.Copy(refdir, dir);
                        File.Copy(refdir + ".png", dir + ".png");
                        File.Copy(refdir + "L.png", dir + "L.png");
                        File.Copy(refdir + "CCData", dir + "CCData");
                        File.Copy(refdir + "WHData", dir + "WHData");

                        GALSARENMapInfo mapInfoNew = new GALSARENMapInfo(mapInfo);
                        mapInfoNew.MapName = name;
                        // Marks the new entry as a product-list entry, which the type 1 branches
                        // mark true.
                        mapInfoNew.isProject = false;
                        mapInfoNew.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");

                        mapInfoNew.MapID = GALSARENMapInfo.NextMapID(VirtualCCHelper.currentProductCategory.productList);
                        VirtualCCHelper.currentProductCategory.productList.Add(mapInfoNew);
                    }

                    foreach (GALSARENMapInfo mapInfo in selectedMapInfos)
                    {
                        mapInfo.selected = false;
                    }
                    ProductDataLoad.Dispatch();
                }
                else
                {
                    ShowNotice("没有选择操作窗型");
                }
            }

        }

        /// <summary>
        /// Returns refName when no file named dir + refName exists. Otherwise, if refName has a '-'
        /// and its last part parses as an int, the number continues from that part; if not, "-" is
        /// appended and counting starts at 1. It tries each next number until the base file is
        /// free. Examples: "Door" taken gives "Door-1"; "A-b" taken gives "A-b-1", because "b" is
        /// not a number.
        /// </summary>
        private string getAvailableName(string dir, string refName)
        {
            if (File.Exists(dir + refName))
            {
                string name;
                int n = 0;
                string[] nameComponents = refName.Split('-');
                string head;
                if (nameComponents.Count() > 1 && int.TryParse(nameComponents.Last(), out n))
                {
                    // Keeps everything up to and including the last '-', so "Door-3" has the head
                    // "Door-" and the first candidate "Door-4".
                    head = refName.Substring(0, (refName.LastIndexOf('-') + 1));
                }
                else
                {
                    n = 0;
                    head = refName + "-";
                }

                do
                {
                    n++;
                    name = head + n;
                } while (File.Exists(dir + name));
                return name;
            }
            else
            {
                return refName;
            }
            
        }

        /// <summary>
        /// 点击移动到按钮时执行
        /// </summary>
        public void onMoveToButtonClicked()
        {
            // Collects the selected entries of the current tab's list. For any other type value
            // the list stays empty, and the dialog still opens, since this handler shows no
            // empty-selection notice.
            List<GALSARENMapInfo> selectedMapInfos = new List<GALSARENMapInfo>();

            if (VirtualCCHelper.type == 1)
            {
                foreach (GALSARENMapInfo mapInfo in VirtualCCHelper.currentProjectCategory.productList)
                {
                    if (mapInfo.selected)
                    {
                        selectedMapInfos.Add(mapInfo);
                    }
                }
            }
            else if (VirtualCCHelper.type == 2)
            {
                foreach (GALSARENMapInfo mapInfo in VirtualCCHelper.currentProductCategory.productList)
                {
                    if (mapInfo.selected)
                    {
                        selectedMapInfos.Add(mapInfo);
                    }
                }
            }

            // The move view is looked up in the children, not on moveToViewGameObject itself like
            // the other dialogs.
            var mainMoveToView = moveToViewGameObject.GetComponentInChildren<CCMainMoveToView>();
            mainMoveToView.showDialog(selectedMapInfos);
        }

        /// <summary>
        /// 点击取消按钮时执行
        /// </summary>
        public void onCancelButtonClicked()
        {
            //当前隐藏第二级选择栏，隐藏时移动到该位置处
            topRightGameObject_product.SetActive(true);
            topRight1GameObject_product.SetActive(false);
            // Cancel restores both tabs' top bars and reloads both lists, whatever the current
            // type is.
            topRightGameObject_project.SetActive(true);
            isSelect = false;

            ProductDataLoad.Dispatch();
            ProjectDataLoad.Dispatch();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="mapInfo"></param>
        public void deleteItem(GALSARENMapInfo mapInfo)
        {
            // Confirms and then deletes one entry from the list of the current type, following the
            // same order as the bulk delete: remove it from the list, delete its files, save the
            // category data, reload. Any other type value opens no dialog.
            if (VirtualCCHelper.type == 1)
            {
                var mainConfirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                mainConfirmView.showDialog("提示", string.Format("确定删除“{0}”窗型吗?", mapInfo.MapName));
                mainConfirmView.removeAllDelegate();
                mainConfirmView.onOkButton += delegate ()
                {
                    VirtualCCHelper.currentProjectCategory.productList.Remove(mapInfo);
                    mapInfo.DeleteFiles();

                    VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
                    ProjectDataLoad.Dispatch();
                };
            }
            else if (VirtualCCHelper.type == 2)
            {
                var mainConfirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                mainConfirmView.showDialog("提示", string.Format("确定删除“{0}”窗型吗?", mapInfo.MapName));
                mainConfirmView.removeAllDelegate();
                mainConfirmView.onOkButton += delegate ()
                {
                    VirtualCCHelper.currentProductCategory.productList.Remove(mapInfo);
                    mapInfo.DeleteFiles();

                    VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
                    ProductDataLoad.Dispatch();
                };
            }
        }


        /// <summary>
        /// Copies one entry the same way as the bulk copy in onCopyButtonClicked and unselects the
        /// source. Any other type value does nothing.
        /// </summary>
        public void copyItem(GALSARENMapInfo mapInfo)
        {
            if (VirtualCCHelper.type == 1)
            {
                string refpath = mapInfo.MapName;

                string subDirName = VirtualCCHelper.currentProjectCategory.getSubDirName();
                string refdir = VirtualCCHelper.JsonFolderPath + subDirName + "/" + refpath;

                string name = getAvailableName(VirtualCCHelper.JsonFolderPath + subDirName + "/", refpath);
                string dir = VirtualCCHelper.JsonFolderPath + subDirName + "/" + name;
                string folder = VirtualCCHelper.JsonFolderPath + subDirName + "/";
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                File.Copy(refdir, dir);
                File.Copy(refdir + ".png", dir + ".png");
                File.Copy(refdir + "L.png", dir + "L.png");
                File.Copy(refdir + "CCData", dir + "CCData");
                File.Copy(refdir + "WHData", dir + "WHData");

                GALSARENMapInfo mapInfoNew = new GALSARENMapInfo(mapInfo);
                mapInfoNew.MapName = name;
                mapInfoNew.isProject = true;
                mapInfoNew.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");

                mapInfoNew.MapID = GALSARENMapInfo.NextMapID(VirtualCCHelper.currentProjectCategory.productList);
                VirtualCCHelper.currentProjectCategory.productList.Add(mapInfoNew);

                mapInfo.selected = false;

                ProjectDataLoad.Dispatch();
            }
            else if (VirtualCCHelper.type == 2)
            {
                string refpath = mapInfo.MapName;
                string refdir = VirtualCCHelper.JsonFolderPath + refpath;

                string name = getAvailableName(VirtualCCHelper.JsonFolderPath, refpath);
                string dir = VirtualCCHelper.JsonFolderPath + name;

                File.Copy(refdir, dir);
                File.Copy(refdir + ".png", dir + ".png");
                File.Copy(refdir + "L.png", dir + "L.png");
                File.Copy(refdir + "CCData", dir + "CCData");
                File.Copy(refdir + "WHData", dir + "WHData");

                GALSARENMapInfo mapInfoNew = new GALSARENMapInfo(mapInfo);
                mapInfoNew.MapName = name;
                mapInfoNew.isProject = false;
                mapInfoNew.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");

                mapInfoNew.MapID = GALSARENMapInfo.NextMapID(VirtualCCHelper.currentProductCategory.productList);
                VirtualCCHelper.currentProductCategory.productList.Add(mapInfoNew);

                mapInfo.selected = false;

                ProductDataLoad.Dispatch();
            }
        }

        /// <summary>
        /// Reuses the move dialog with a one-entry list.
        /// </summary>
        public void moveToItem(GALSARENMapInfo mapInfo)
        {
            var mainMoveToView = moveToViewGameObject.GetComponentInChildren<CCMainMoveToView>();
            mainMoveToView.showDialog(new List<GALSARENMapInfo>() { mapInfo });
        }

        /// <summary>
        /// Renames by copying the five files under the new name, adding the new entry, then
        /// removing the old entry and deleting its files. Because the copy comes first, an
        /// exception during it leaves the original entry and files untouched. The renamed entry is
        /// appended, so it moves to the end of the list.
        /// </summary>
        public void reNameItem(GALSARENMapInfo mapInfo)
        {
            var mainGetnameView = getnameViewGameObject.GetComponent<CCMainGetnameView>();
            mainGetnameView.showDialog("输入窗型名称", mapInfo.MapName);
            mainGetnameView.removeAllDelegate();
            mainGetnameView.onOkButton += delegate (string value)
            {
                if (VirtualCCHelper.type == 1)
                {
                    string refpath = mapInfo.MapName;

                    string subDirName = VirtualCCHelper.currentProjectCategory.getSubDirName();
                    string refdir = VirtualCCHelper.JsonFolderPath + subDirName + "/" + refpath;

                    // The typed name goes through getAvailableName, so keeping the current name
                    // "W1" finds its own file and yields "W1-1".
                    string name = getAvailableName(VirtualCCHelper.JsonFolderPath + subDirName + "/", value);
                    string dir = VirtualCCHelper.JsonFolderPath + subDirName + "/" + name;
                    string folder = VirtualCCHelper.JsonFolderPath + subDirName + "/";
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }

                    File.Copy(refdir, dir);
                    File.Copy(refdir + ".png", dir + ".png");
                    File.Copy(refdir + "L.png", dir + "L.png");
                    File.Copy(refdir + "CCData", dir + "CCData");
                    File.Copy(refdir + "WHData", dir + "WHData");

                    GALSARENMapInfo mapInfoNew = new GALSARENMapInfo(mapInfo);
                    mapInfoNew.MapName = name;
                    mapInfoNew.isProject = true;
                    mapInfoNew.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");

                    // Unlike the copy handlers, no new MapID is assigned here, so the entry keeps
                    // whatever MapID the copy constructor gave it.
                    VirtualCCHelper.currentProjectCategory.productList.Add(mapInfoNew);

                    VirtualCCHelper.currentProjectCategory.productList.Remove(mapInfo);
                    mapInfo.DeleteFiles();

                    VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();

                    ProjectDataLoad.Dispatch();
                }
                else if (VirtualCCHelper.type == 2)
                {
                    string refpath = mapInfo.MapName;
                    string refdir = VirtualCCHelper.JsonFolderPath + refpath;

                    // The product branch works directly in JsonFolderPath with no subfolder,
                    // matching where product entries are stored.
                    string name = getAvailableName(VirtualCCHelper.JsonFolderPath, value);
                    string dir = VirtualCCHelper.JsonFolderPath + name;

                    File.Copy(refdir, dir);
                    File.Copy(refdir + ".png", dir + ".png");
                    File.Copy(refdir + "L.png", dir + "L.png");
                    File.Copy(refdir + "CCData", dir + "CCData");
                    File.Copy(refdir + "WHData", dir + "WHData");

                    GALSARENMapInfo mapInfoNew = new GALSARENMapInfo(mapInfo);
                    mapInfoNew.MapName = name;
                    mapInfoNew.isProject = false;
                    mapInfoNew.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");

                    VirtualCCHelper.currentProductCategory.productList.Add(mapInfoNew);

                    VirtualCCHelper.currentProductCategory.productList.Remove(mapInfo);
                    mapInfo.DeleteFiles();

                    VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();

                    ProductDataLoad.Dispatch();
                }
            };
        }

        /// <summary>
        /// Writes VirtualCCHelper.MapDB as JSON to ConfigFolderPath + LocalMapFileName.
        /// FileMode.Create replaces any existing file, and a null MapDB writes nothing.
        /// </summary>
        private void SyncMap()
        {
            Debug.Log("SyncMap");
            if (VirtualCCHelper.MapDB != null)
            {
                // JsonUtility serializes only public and [SerializeField] fields of serializable
                // types.
                string json = JsonUtility.ToJson(VirtualCCHelper.MapDB);
                string filePath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMapFileName;
                FileStream fileStream = new FileStream(filePath, FileMode.Create);
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(json);
                fileStream.Write(bytes, 0, bytes.Length);

                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// 点击切换按钮时执行
        /// </summary>
        public void onType1ButtonClicked()
        {
            // The type is set first, so every handler that branches on it afterwards acts on the
            // project list.
            VirtualCCHelper.type = 1;
            projectGameObject.SetActive(true);
            mapGameObject.SetActive(false);
            // Both button sprites are reloaded from Resources on each switch; the selected variant
            // goes on the project button.
            Sprite projectSprite = Resources.Load("Textures/Main/项目管理（选中@3x", typeof(Sprite)) as Sprite;
            projectButtonGameObject.GetComponent<Image>().sprite = projectSprite;
            Sprite mapSprite = Resources.Load("Textures/Main/图库管理@3x", typeof(Sprite)) as Sprite;
            mapButtonGameObject.GetComponent<Image>().sprite = mapSprite;

            // Loads only if no project category is chosen yet or this is the first visit since
            // Init, then clears the first-visit flag.
            if (VirtualCCHelper.currentProjectCategory == null || needRefreshProject) {
                ProjectDataLoad.Dispatch();
                needRefreshProject = false;
            }
        }

        /// <summary>
        /// 点击切换按钮时执行
        /// </summary>
        public void onType2ButtonClicked()
        {
            // Mirrors onType1ButtonClicked: it sets type 2, shows the product list and gives the
            // selected sprite to the map button.
            VirtualCCHelper.type = 2;
            projectGameObject.SetActive(false);
            mapGameObject.SetActive(true);

            Sprite projectSprite = Resources.Load("Textures/Main/项目管理@3x", typeof(Sprite)) as Sprite;
            projectButtonGameObject.GetComponent<Image>().sprite = projectSprite;
            Sprite mapSprite = Resources.Load("Textures/Main/图库管理（选中@3x", typeof(Sprite)) as Sprite;
            mapButtonGameObject.GetComponent<Image>().sprite = mapSprite;

            // Loads only if no product category is chosen yet or this is the first visit since
            // Init.
            if (VirtualCCHelper.currentProductCategory == null || needRefreshProduct) {
                ProductDataLoad.Dispatch();
                needRefreshProduct = false;
            }
        }

        /// <summary>
        /// 点击进入我的界面按钮时执行
        /// </summary>
        public void onShowMineViewButtonClicked()
        {
            // Opens the CCMineView dialog; it needs that component on mineViewGameObject.
            mineViewGameObject.GetComponent<CCMineView>().showDialog();
        }
    }
}
