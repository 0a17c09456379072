using System.IO;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Data;
using Assets.Scripts.App.Module.Home;
using Assets.Scripts.App.Module.Home.Event;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// Shell jobs that go through App: settings kept in the preferences, going home to the home menu.
    /// </summary>
    public class ShellJobTests
    {
        private static void FreshWorld(string dataRoot)
        {
            EngineLoop.Reset();
            EngineLoop.ResourcesRoot = TestHost.ResourcesRoot();
            EngineLoop.DataRoot = dataRoot;
            Directory.CreateDirectory(dataRoot);
        }

        [Fact]
        public void ChangedSettingIsKeptForTheNextRun()
        {
            string root = Path.Combine(Path.GetTempPath(), "shell-settings-" + Path.GetRandomFileName());
            FreshWorld(root);

            var settings = new SettingData();
            Assert.True(settings.GetShowCacheTip());
            Assert.False(settings.EnableShadow);
            settings.SetShowCacheTip(false);
            settings.EnableShadow = true;

            // The next run reads the preferences file again.
            FreshWorld(Path.Combine(Path.GetTempPath(), "shell-other-" + Path.GetRandomFileName()));
            Assert.True(new SettingData().GetShowCacheTip());
            FreshWorld(root);
            var next = new SettingData();
            Assert.False(next.GetShowCacheTip());
            Assert.True(next.EnableShadow);
            Assert.Equal(9527, next.GetPort());
        }

        [Fact]
        public void TurnHomeShowsTheHomeMenu()
        {
            FreshWorld(Path.Combine(Path.GetTempPath(), "shell-home-" + Path.GetRandomFileName()));
            var stage = new GameObject("Stage");
            Object.DontDestroyOnLoad(stage);
            FairyGUI.Stage.inst.ToString();
            // The boot scene's InitPath sets the local folders before AppEnter starts.
            new GameObject("InitPath").AddComponent<InitPath>();
            var enter = new GameObject("AppEnter");
            App.Init(enter.transform);

            App.Dispatch(new TurnHomeEvent(TurnHomeEvent.Type.TURNHOME));
            EngineLoop.RunFrames(5);

            HomeView home = UIManager<HomeView>.GetView();
            Assert.NotNull(home);
            Assert.Equal(new[] { "新建设计", "我的记录" }, home.List.ConvertAll(b => b.Title).ToArray());
            var view = (global::Home.UIHomeView)home.GetInnerView();
            Assert.Equal(2, view._list.numItems);
            var first = (global::Home.UIHomeItem)view._list.GetChildAt(0);
            Assert.Equal("新建设计", first._content._txtTitle.text);
            Assert.False(first._unReadLabel.visible);

            // 新建设计 starts an empty house and leaves the home menu.
            first.onClick.Call();
            EngineLoop.RunFrames(3);
            Assert.NotNull(App.Data.SunHouseData.CurSunHouse);
            Assert.Null(UIManager<HomeView>.GetView());
            EngineLoop.Reset();
        }
    }
}
