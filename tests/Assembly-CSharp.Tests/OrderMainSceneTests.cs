using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using SunHouse.Server;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The order app's main scene (1) after the login: its projects, drawings, mine panel and version check, through
    /// the buttons, dialogs and list rows the Player's scene and the shipped prefabs hold.
    /// </summary>
    public class OrderMainSceneTests
    {
        /// <summary>Presses the button at that path under the object.</summary>
        internal static void Press(Component under, string path)
        {
            Press(under.gameObject, path);
        }

        internal static void Press(GameObject under, string path)
        {
            under.transform.Find(path).GetComponent<Button>().onClick.Invoke();
        }

        internal static void Type(GameObject field, string text)
        {
            field.GetComponent<InputField>().text = text;
        }

        internal static T One<T>() where T : Component
        {
            return UnityEngine.Object.FindObjectsOfType<T>().Single();
        }

        /// <summary>The main screen once its first page is up (LoadData shows it 0.2 s after the scene starts).</summary>
        internal static CCMainView MainScreen()
        {
            TestHost.RunUntil(() => UnityEngine.Object.FindObjectsOfType<CCMainView>().Length == 1 && One<CCMainView>().projectGameObject.activeSelf != One<CCMainView>().mapGameObject.activeSelf);
            return One<CCMainView>();
        }

        /// <summary>
        /// Runs the job in the order app logged in as LegacyLoginTests start it, on its main screen; then the run's
        /// shared state is put back.
        /// </summary>
        internal static void OnMainScreen(Action<ServerApp, CCMainView> job)
        {
            string ucenter = VirtualCCHelper.UCenterApiWeb;
            using (ServerApp server = ServerApp.Start(0))
            {
                try
                {
                    LegacyLoginTests.StartLegacyApp(server);
                    job(server, MainScreen());
                }
                finally
                {
                    EngineLoop.Reset();
                    VirtualCCHelper.currentProjectCategory = null;
                    VirtualCCHelper.type = 1;
                    VirtualCCHelper.UCenterApiWeb = ucenter;
                    TestHost.UseProxy(null);
                }
            }
        }

        /// <summary>The projects page's Create, the customer details typed into its dialog and OK.</summary>
        internal static void CreateProject(string name, string address, string telephone)
        {
            Press(One<TelviMexsMgrView>(), "Create");
            CCMainProjectInfoView info = One<CCMainProjectInfoView>();
            Type(info.nameInputFieldGameObject, name);
            Type(info.addressInputFieldGameObject, address);
            Type(info.telephoneInputFieldGameObject, telephone);
            Press(info.projectInfoDialogGameObject, "Ok");
        }

        /// <summary>
        /// Add on the page's bar goes on to the designer (scene 2) with the picked project or library; there a 1500 x 1800
        /// frame of the catalogue's first product (the frame panel's menus as they open) is saved through the top bar's save
        /// under the name the designer gives it (returned), and the designer's Back, confirmed, returns to scene 1.
        /// </summary>
        internal static string DrawAndSave(GameObject bar)
        {
            Press(bar, "Add");
            TestHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2 && UnityEngine.Object.FindObjectsOfType<CCCenterView>().Length == 1);
            CCOpeEleFrameView frameTool = One<CCOpeEleFrameView>();
            frameTool.GetComponent<Button>().onClick.Invoke();
            UIFrameCreateManager create = frameTool.GUIFrame.GetComponent<UIFrameCreateManager>();
            Type(create.Panel_Normal.transform.Find("HeightInputField").gameObject, "1800");
            create.Button_OkObject.GetComponent<Button>().onClick.Invoke();
            TestHost.RunUntil(() => VirtualCCHelper.ReleationMap.Count == 1);
            Press(One<TopCenterMgr>(), "Save");
            One<IdentifyConfirmManager>().button_Ok.onClick.Invoke();
            string name = VirtualCCHelper.JsonFileName;
            TestHost.RunUntil(() => Directory.GetFiles(VirtualCCHelper.JsonFolderPath, name + "L.png", SearchOption.AllDirectories).Length == 1);
            Press(One<TopLeftMgr>(), "Back");
            IdentifyConfirmManager back = One<IdentifyConfirmManager>();
            Assert.Equal("是否返回主场景？", back.infoLabel.text);
            back.button_Ok.onClick.Invoke();
            TestHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1);
            MainScreen();
            // the designer names a drawing by the second it is saved, so the next is saved in a later second, as by hand
            TestHost.RunUntil(() => DateTime.Now.ToString("yyyyMMddHHmmss") != name);
            return name;
        }

        /// <summary>The list's row that shows that name.</summary>
        private static GameObject Row(GameObject group, string name)
        {
            return Enumerable.Range(0, group.transform.childCount).Select(i => group.transform.GetChild(i).gameObject)
                .Single(row => row.GetComponentInChildren<Text>().text == name);
        }

        private static string[] Rows(GameObject group)
        {
            return Enumerable.Range(0, group.transform.childCount).Select(i => group.transform.GetChild(i).GetComponentInChildren<Text>().text).ToArray();
        }

        [Fact]
        public void ProjectsAreCreatedEditedFilteredPickedOpenedInTheDesignerAndDeletedAfterTheConfirmation()
        {
            OnMainScreen((server, main) =>
            {
                TelviMexsMgrView projects = One<TelviMexsMgrView>();
                CCMainProjectInfoView info = One<CCMainProjectInfoView>();

                // A project needs its name, address and telephone: without the name the dialog stays with its message
                CreateProject(string.Empty, "示例路1号", "13900000000");
                Assert.True(info.projectInfoDialogGameObject.activeSelf);
                Assert.True(info.messageTextGameObject.activeSelf);
                Assert.Empty(VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList);
                Press(info.projectInfoDialogGameObject, "Cancel");

                // Created, it is listed and picked: the customer line shows it
                CreateProject("李先生", "示例路1号", "13900000000");
                Assert.False(info.projectInfoDialogGameObject.activeSelf);
                GALSARENProjectCategoryInfo project = VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Single();
                Assert.Same(project, VirtualCCHelper.currentProjectCategory);
                Assert.Equal("客户信息:李先生 13900000000", projects.customInfoGameObject.GetComponent<Text>().text);

                // Edit renames it (its folder goes with it); a second project, picked from its row, then the first again
                Press(projects, "Edit");
                Assert.Equal("李先生", info.nameInputFieldGameObject.GetComponent<InputField>().text);
                Type(info.nameInputFieldGameObject, "李女士");
                Press(info.projectInfoDialogGameObject, "Ok");
                Assert.True(Directory.Exists(VirtualCCHelper.JsonFolderPath + project.getSubDirName()));
                CreateProject("王先生", "示例路3号", "13700000000");
                Assert.Same(project, VirtualCCHelper.currentProjectCategory);
                EngineLoop.Tick();
                Transform first = projects.TargetGroup.transform.Find("Item-" + project.Id);
                Press(projects.TargetGroup.transform.Find("Item-" + (project.Id + 1)).gameObject, "Item");
                Assert.Equal("王先生", VirtualCCHelper.currentProjectCategory.Name);
                Press(first.gameObject, "Item");
                Assert.Equal("客户信息:李女士 13900000000", projects.customInfoGameObject.GetComponent<Text>().text);

                // Add opens the designer with the project, each time on a new drawing; the two saved there into its folder and its list are listed back in scene 1
                string w1 = DrawAndSave(main.topRightGameObject_project);
                Assert.True(File.Exists(VirtualCCHelper.JsonFolderPath + project.getSubDirName() + "/" + w1 + "CCData"));
                DrawAndSave(One<CCMainView>().topRightGameObject_project);
                projects = One<TelviMexsMgrView>();
                TelviMexDBView drawings = One<TelviMexDBView>();
                Press(main = One<CCMainView>(), "Projects/Bar/Refresh");
                TestHost.RunUntil(() => Rows(drawings.TargetGroup).Length == 2);

                // The filter keeps the drawings whose name holds its text; Show all brings the others back
                Type(projects.filterStrGameObject, w1);
                Press(projects, "Filter");
                TestHost.RunUntil(() => Rows(drawings.TargetGroup).SequenceEqual(new[] { w1 }));
                Press(projects, "ShowAll");
                TestHost.RunUntil(() => Rows(drawings.TargetGroup).Length == 2);

                // Delete asks first; confirmed, the project, its drawings and its folder go
                Press(projects, "Delete");
                CCMainConfirmView confirm = One<CCMainConfirmView>();
                Assert.Equal("确定删除项目“李女士”吗?", confirm.contentTextGameObject.GetComponent<Text>().text);
                Press(confirm.confirmDialogGameObject, "Ok");
                Assert.Equal("王先生", VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Single().Name);
                Assert.False(Directory.Exists(VirtualCCHelper.JsonFolderPath + project.getSubDirName()));
            });
        }

        [Fact]
        public void GalleryDrawingsAreListedRenamedCopiedMovedImportedIntoAProjectAndDeleted()
        {
            OnMainScreen((server, main) =>
            {
                // The gallery tab lists the three libraries a first start has, the first picked; a drawing made
                // there (a project picked on the projects page) is saved among the gallery's and listed in it
                CreateProject("李先生", "示例路1号", "13900000000");
                Press(main, "MapTab");
                CCMapsMgrView libraries = One<CCMapsMgrView>();
                TestHost.RunUntil(() => Rows(libraries.TargetGroup).SequenceEqual(new[] { "平开窗", "推拉窗", "折叠窗" }));
                GALSARENProductCategoryInfo library = VirtualCCHelper.currentProductCategory;
                Assert.Equal("平开窗", library.Name);
                string g1 = DrawAndSave(main.topRightGameObject_product);
                main = One<CCMainView>();
                Press(main.topRightGameObject_product, "Refresh");
                GameObject drawings = One<CCMapDBView>().TargetGroup;
                TestHost.RunUntil(() => Rows(drawings).SequenceEqual(new[] { g1 }));

                // A row's menu: rename (the name prompt shows the old name), then copy
                Press(Row(drawings, g1), "More");
                Press(Row(drawings, g1), "Operation/Rename");
                CCMainGetnameView getname = One<CCMainGetnameView>();
                Assert.Equal(g1, getname.nameInputFieldGameObject.GetComponent<InputField>().text);
                Type(getname.nameInputFieldGameObject, "g2");
                Press(getname.getnameDialogGameObject, "Ok");
                TestHost.RunUntil(() => Rows(drawings).SequenceEqual(new[] { "g2" }));
                Assert.False(File.Exists(VirtualCCHelper.JsonFolderPath + g1 + "CCData"));
                Press(Row(drawings, "g2"), "More");
                Press(Row(drawings, "g2"), "Operation/Copy");
                TestHost.RunUntil(() => Rows(drawings).SequenceEqual(new[] { "g2", "g2-1" }));

                // Move the copy to the second library, picked in the move-to dialog's list
                Press(Row(drawings, "g2-1"), "More");
                Press(Row(drawings, "g2-1"), "Operation/Move");
                CCMainMoveToView moveTo = One<CCMainMoveToView>();
                Press(Row(moveTo.TargetGroup, "推拉窗"), "Item");
                Press(moveTo.moveToDialogGameObject, "Ok");
                TestHost.RunUntil(() => Rows(drawings).SequenceEqual(new[] { "g2" }));
                Assert.Equal("g2-2", VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList[1].productList.Single().MapName);
                // Reopened on g2, OK with no library picked this time moves nothing
                Press(Row(drawings, "g2"), "More");
                Press(Row(drawings, "g2"), "Operation/Move");
                Press(moveTo.moveToDialogGameObject, "Ok");
                Assert.Equal("g2", library.productList.Single().MapName);

                // The project imports the drawing: the import dialog lists the first library's drawings, one picked
                Press(main, "ProjectTab");
                Press(main.topRightGameObject_project, "Import");
                EngineLoop.Tick();
                CCMainImportView import = One<CCMainImportView>();
                Press(Row(import.rightTargetGroup, "g2"), "Select");
                Press(import.importDialogGameObject, "Ok");
                GALSARENMapInfo imported = VirtualCCHelper.currentProjectCategory.productList.Single();
                Assert.StartsWith("李先生-", imported.MapName);
                Assert.True(File.Exists(VirtualCCHelper.JsonFolderPath + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + imported.MapName + "CCData"));
                TestHost.RunUntil(() => Rows(One<TelviMexDBView>().TargetGroup).SequenceEqual(new[] { imported.MapName }));

                // Back in the gallery, the drawing's Delete asks first; confirmed, it and its files go
                Press(main, "MapTab");
                Press(Row(drawings, "g2"), "More");
                Press(Row(drawings, "g2"), "Operation/Delete");
                CCMainConfirmView confirm = One<CCMainConfirmView>();
                Assert.Equal("确定删除“g2”窗型吗?", confirm.contentTextGameObject.GetComponent<Text>().text);
                Press(confirm.confirmDialogGameObject, "Ok");
                TestHost.RunUntil(() => drawings.transform.childCount == 0);
                Assert.Empty(library.productList);
                Assert.False(File.Exists(VirtualCCHelper.JsonFolderPath + "g2CCData"));
            });
        }

        [Fact]
        public void ADrawingMadeInAProjectAndOneImportedIntoItAreSentWithTheCountsGivenOnTheirRows()
        {
            OnMainScreen((server, main) =>
            {
                // Project 张先生 holds a drawing made there and one imported from the first library, each first in its list
                CreateProject("张先生", "示例路2号", "13800000000");
                DrawAndSave(main.topRightGameObject_project);
                Press(main = One<CCMainView>(), "MapTab");
                string library = DrawAndSave(main.topRightGameObject_product);
                Press(main = One<CCMainView>(), "ProjectTab");
                Press(main.topRightGameObject_project, "Import");
                EngineLoop.Tick();
                CCMainImportView import = One<CCMainImportView>();
                Press(Row(import.rightTargetGroup, library), "Select");
                Press(import.importDialogGameObject, "Ok");

                // In the order dialog + pressed once on the imported drawing's row: it is sent twice, the other once
                Press(main.topRightGameObject_project, "SendOrder");
                CCUISaveView save = One<CCUISaveView>();
                Press(save.TargetGroup.transform.GetChild(1).gameObject, "Add");
                save.SendBtnObj.GetComponent<Button>().onClick.Invoke();
                TestHost.RunUntil(() => VirtualCCHelper.OrderDB.LocalOrderList.Count(o => o.OrderStatus == CCOrderStatus.SendSuccess) == 2);
                string[] guids = VirtualCCHelper.currentProjectCategory.productList.Select(m => m.GuidString).ToArray();
                Assert.Equal(new[] { 1, 2 }, guids.Select(g => server.Store.ErpOrders.Single().designs.Single(d => d.guid == g).count));
            });
        }

        [Fact]
        public void MineOpensMyOrdersSettingsThatClearDataAndKeepOptionsAboutAndExits()
        {
            OnMainScreen((server, main) =>
            {
                // Mine shows the logged-in user; My orders opens that list and its Back closes it
                CreateProject("李先生", "示例路1号", "13900000000");
                CCMineView mine = One<CCMineView>();
                Press(main, "Mine");
                Assert.True(mine.mineDialogGameObject.activeSelf);
                Assert.Equal("agent1", mine.nameTextGameObject.GetComponent<Text>().text);
                Press(mine.leftPanelGameObject, "MyOrder");
                Assert.False(mine.mineDialogGameObject.activeSelf);
                Assert.True(mine.orderListViewGameObject.activeSelf);
                Press(mine.orderListViewGameObject, "Back");
                Assert.False(mine.orderListViewGameObject.activeSelf);

                // Settings: clearing the projects (and the colour card scene 1 synced) asks first; confirmed, none are left
                TestHost.RunUntil(() => VirtualCCHelper.CurrentERPColorData != null);
                Press(main, "Mine");
                Press(mine.leftPanelGameObject, "Setting");
                GameObject settings = mine.settingViewGameObject;
                Assert.True(settings.activeSelf);
                EngineLoop.Tick();
                Press(settings, "DataSetting");
                Press(settings, "DataPanel/ClearPrject");
                CCMainConfirmView confirm = One<CCMainConfirmView>();
                Assert.Equal("确定删除所有项目数据吗?", confirm.contentTextGameObject.GetComponent<Text>().text);
                Press(confirm.confirmDialogGameObject, "Ok");
                Assert.Empty(VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList);
                Assert.Equal("清除数据成功", One<CCMainNoticeView>().contentTextGameObject.GetComponent<Text>().text);

                // An option switched on is kept (the player's preferences) and shown so when the settings open again
                Press(settings, "ParaSetting");
                EngineLoop.Tick();
                ParaGenTex textures = settings.GetComponentInChildren<ParaGenTex>();
                Assert.True(textures.toggleClose.isOn);
                textures.toggleOn.isOn = true;
                Assert.False(textures.toggleClose.isOn);
                Assert.Equal(1, PlayerPrefs.GetInt("ParaConfigLoadGenTex"));
                Press(settings, "Back");
                Press(main, "Mine");
                Press(mine.leftPanelGameObject, "Setting");
                Press(settings, "ParaSetting");
                Assert.True(settings.GetComponentInChildren<ParaGenTex>().toggleOn.isOn);
                Press(settings, "Back");

                // About opens and closes; Exit asks first and, confirmed, quits
                Press(main, "Mine");
                Press(mine.leftPanelGameObject, "About");
                CCAboutView about = One<CCAboutView>();
                Assert.True(about.aboutDialogGameObject.activeSelf);
                Press(about.aboutDialogGameObject, "Close");
                Assert.False(about.aboutDialogGameObject.activeSelf);
                Press(main, "Mine");
                Press(mine.leftPanelGameObject, "Exit");
                Assert.Equal("确定退出应用吗?", confirm.contentTextGameObject.GetComponent<Text>().text);
                Press(confirm.confirmDialogGameObject, "Ok");
                Assert.True(EngineLoop.QuitRequested);
            });
        }

        [Fact]
        public void AnOlderAndroidAppIsOfferedTheUpdateInTheDialogBesideTheHiddenUpdateView()
        {
            // The check offers updates on Android and iOS only; the served Android version 1.0.0 is newer than the app's 1.0
            EngineLoop.Platform = RuntimePlatform.Android;
            try
            {
                OnMainScreen((server, main) =>
                {
                    CCVersionChecker checker = One<CCVersionChecker>();
                    CCVersionUpdateView update = checker.updateViewGameObject.GetComponent<CCVersionUpdateView>();
                    TestHost.RunUntil(() => update.updateDialogGameObject.activeSelf);
                    Assert.False(checker.updateViewGameObject.activeSelf);
                    Assert.Equal("新版本", update.titleTextGameObject.GetComponent<Text>().text);
                    Assert.Equal("是否更新新版本", update.contentTextGameObject.GetComponent<Text>().text);
                    Press(update.confirmPanelGameObject, "Cancel");
                    Assert.False(update.updateDialogGameObject.activeSelf);
                });
            }
            finally
            {
                EngineLoop.Platform = RuntimePlatform.WindowsPlayer;
            }
        }
    }
}
