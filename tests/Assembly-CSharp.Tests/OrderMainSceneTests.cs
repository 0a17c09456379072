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
        /// Add on the projects page goes on to the designer (scene 2) with the picked project; there a 1500 x 1800 frame
        /// of the catalogue's product is saved under the name, and the designer's Back, confirmed, returns to scene 1.
        /// </summary>
        internal static string DrawAndSave(string name, int productID)
        {
            Press(One<CCMainView>().topRightGameObject_project, "Add");
            TestHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2 && UnityEngine.Object.FindObjectsOfType<CCCenterView>().Length == 1);
            CCCenterView center = One<CCCenterView>();
            center.DoCommandCtr(new FrameParameter(Vector2.zero, 1500, 1800, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null, productID));
            VirtualCCHelper.JsonFileName = name;
            center.SaveCC();
            Press(One<TopLeftMgr>(), "Back");
            IdentifyConfirmManager back = One<IdentifyConfirmManager>();
            Assert.Equal("是否返回主场景？", back.infoLabel.text);
            back.button_Ok.onClick.Invoke();
            TestHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1);
            MainScreen();
            return File.ReadAllText(VirtualCCHelper.JsonFolderPath + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + name + "CCData");
        }

        private static string[] Rows(GameObject group)
        {
            return Enumerable.Range(0, group.transform.childCount).Select(i => group.transform.GetChild(i).GetComponentInChildren<Text>().text).ToArray();
        }

        [Fact]
        public void ProjectsAreCreatedEditedFilteredPickedOpenedInTheDesignerAndDeletedAfterTheConfirmation()
        {
            string ucenter = VirtualCCHelper.UCenterApiWeb;
            using (ServerApp server = ServerApp.Start(0))
            {
                try
                {
                    LegacyLoginTests.StartLegacyApp(server);
                    CCMainView main = MainScreen();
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

                    // Add opens the designer with the project; two drawings saved there are listed back in scene 1
                    DrawAndSave("w1", 1);
                    project.productList.Add(new GALSARENMapInfo() { MapID = 1, MapName = "w1", isProject = true });
                    DrawAndSave("x2", 1);
                    project.productList.Add(new GALSARENMapInfo() { MapID = 2, MapName = "x2", isProject = true });
                    projects = One<TelviMexsMgrView>();
                    TelviMexDBView drawings = One<TelviMexDBView>();
                    Press(main = One<CCMainView>(), "Projects/Bar/Refresh");
                    TestHost.RunUntil(() => Rows(drawings.TargetGroup).Length == 2);

                    // The filter keeps the drawings whose name holds its text; Show all brings the others back
                    Type(projects.filterStrGameObject, "w");
                    Press(projects, "Filter");
                    TestHost.RunUntil(() => Rows(drawings.TargetGroup).SequenceEqual(new[] { "w1" }));
                    Press(projects, "ShowAll");
                    TestHost.RunUntil(() => Rows(drawings.TargetGroup).Length == 2);

                    // Delete asks first; confirmed, the project, its drawings and its folder go
                    Press(projects, "Delete");
                    CCMainConfirmView confirm = One<CCMainConfirmView>();
                    Assert.Equal("确定删除项目“李女士”吗?", confirm.contentTextGameObject.GetComponent<Text>().text);
                    Press(confirm.confirmDialogGameObject, "Ok");
                    Assert.Equal("王先生", VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Single().Name);
                    Assert.False(Directory.Exists(VirtualCCHelper.JsonFolderPath + project.getSubDirName()));
                }
                finally
                {
                    EngineLoop.Reset();
                    VirtualCCHelper.currentProjectCategory = null;
                    VirtualCCHelper.UCenterApiWeb = ucenter;
                    TestHost.UseProxy(null);
                }
            }
        }
    }
}
