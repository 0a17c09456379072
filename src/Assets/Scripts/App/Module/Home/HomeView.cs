/*
 * Builds the home screen from the Home FairyGUI package. Awake loads the package, creates and
 * attaches the view, fills List with two menu entries, points the list's renderer at HomeItem, and
 * wires the contact and clear-cache buttons. Each entry's Action is one of the handlers below;
 * they close the open views and then either load the design scene or show the records view.
 * OnDestroy removes the package again.
 */
using System.Collections.Generic;
using Assets.House.Scripts.App.Module.Home;
using Assets.Scripts.App.Core;
using Assets.Scripts.Utils;
using FairyGUI;
using Home;
using UnityEngine;

namespace Assets.Scripts.App.Module.Home
{
    using App = Assets.Scripts.App.Core.App;

    /// <summary>
    /// 首页：菜单列表（新建设计、我的记录），底部按钮（联系我们、清除缓存）和版本号。
    /// List holds the menu entries; HomeItem renders them into the list cells.
    /// </summary>
    internal class HomeView : BaseView
    {
        private UIHomeView _view;

        public List<HomeBean> List = new List<HomeBean>();

        protected override GComponent GetUIInstance()
        {
            return _view;
        }

        private void OnDestroy()
        {
            UIPackage.RemovePackage("UI/Home");
        }

        protected override void Awake()
        {
            UIPackage.AddPackage("UI/Home");
            // The bindings are registered before CreateInstance, so the created component is of
            // the generated UIHomeView type.
            HomeBinder.BindAll();
            _view = UIHomeView.CreateInstance();
            GRoot.inst.AddChild(_view);

            _view._txtBanben.text = "V" + Application.version;

            List.Add(new HomeBean
            {
                Title = "新建设计",
                TypeIcon = UIPackage.GetItemURL("Home", "iconNew"),
                Action = OnNewHouse
            });
            List.Add(new HomeBean
            {
                Title = "我的记录",
                TypeIcon = UIPackage.GetItemURL("Home", "iconRecord"),
                Action = OnRecords
            });

            _view._list.itemRenderer = (index, item) => { HomeItem.ItemRenderer(this, index, item); };
            // Setting numItems makes the list call the renderer once per entry, so List must be
            // filled before this line.
            _view._list.numItems = List.Count;

            _view._btnContect.onClick.Add(() => { UIManager<HelpView>.ShowView(); });
            _view._btnClearCache.onClick.Add(OnClearCache);

            // base.Awake runs only after _view is assigned; before that, GetUIInstance would
            // return null.
            base.Awake();
        }

        /// <summary>
        /// 新建：空白房子，进入设计场景
        /// </summary>
        private void OnNewHouse()
        {
            App.Data.SunHouseData.CreateHouse();
            UIManager<BaseView>.CloseAll();
            SceneMgr.LoadScene(AppConstant.Scene.DesignScene);
        }

        /// <summary>
        /// 我的记录
        /// </summary>
        private void OnRecords()
        {
            UIManager<BaseView>.CloseAll();
            // The records view is shown one frame later, after CloseAll has run.
            App.Schedule.ScheduleByFrameOnce(1, () => { UIManager<RecordView>.ShowView(); });
        }

        /// <summary>
        /// 清除自动缓存的房子
        /// </summary>
        private void OnClearCache()
        {
            // Clearing and the message happen only in the confirm callback; the cancel callback is
            // null.
            App.ShowDilog("确定清除缓存吗?", () =>
            {
                App.Data.SunHouseData.ClearCacheHouse();
                App.ShowMsg("缓存已清除");
            }, null);
        }
    }
}
