/*
 * Checks that settings changed through SettingData survive to the next run: FreshWorld resets the
 * engine loop and points it at a data folder, a first SettingData changes two settings there, a
 * run in another folder still sees the defaults, and a run back in the first folder reads the
 * changed values.
 */
using System.IO;
using Assets.Scripts.App.Data;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// Shell jobs that go through App: settings kept in the preferences.
    /// </summary>
    public class ShellJobTests
    {
        /// <summary>
        /// Resetting the loop before switching the data root makes each new SettingData start from
        /// that folder's preferences.
        /// </summary>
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
            // The random name gives each run a fresh folder, so the default values asserted next
            // hold.
            string root = Path.Combine(Path.GetTempPath(), "shell-settings-" + Path.GetRandomFileName());
            FreshWorld(root);

            var settings = new SettingData();
            Assert.True(settings.GetShowCacheTip());
            Assert.False(settings.EnableShadow);
            settings.SetShowCacheTip(false);
            settings.EnableShadow = true;

            // The next run reads the preferences file again.
            FreshWorld(Path.Combine(Path.GetTempPath(), "shell-other-" + Path.GetRandomFileName()));
            // A fresh folder still gives the default, so the change was stored under root rather
            // than kept in memory.
            Assert.True(new SettingData().GetShowCacheTip());
            FreshWorld(root);
            var next = new SettingData();
            Assert.False(next.GetShowCacheTip());
            Assert.True(next.EnableShadow);
            Assert.Equal(9527, next.GetPort());
        }
    }
}
