/*
 * Shows a virtual, scrolling grid of material colour swatches for one category at a time. Changing
 * the category control calls OnChange, which hands one MatData list to UpdateView. UpdateView
 * stores that list in _list and sets the item count, and the grid then calls ItemRenderer for each
 * visible row, which reads _list by index. Clicking a swatch passes its row index to the bean's
 * Change. The upload button opens the server's admin colours page in the system browser.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using Ctrl = Design.UIChangeMatView;
using Design;
using Assets.Scripts.App.Core;
using Assets.Comm.Scripts;

namespace Assets.Scripts.App.Module.Design
{
    internal class SekaView : BaseView
    {
        private Ctrl _view;
        /// <summary>
        /// Backing list for the virtual grid; it has to be assigned before numItems changes because
        /// rendering indexes into it.
        /// </summary>
        private List<IMatBean> _list;

        protected override void Awake()
        {
            UIPackage.AddPackage("UI/Design");
            global::Design.DesignBinder.BindAll();
            _view = Ctrl.CreateInstance();

            GRoot.inst.AddChild(_view);
            _view._list.SetVirtual();
            _view._list.itemRenderer = ItemRenderer;
            _view._box.onChanged.Add(OnChange);
            _view._btnUpload.onClick.Add(() => {
                string url = SunHouseHelper.ServerApiWeb + "/admin/colors";
                Application.OpenURL(url);
                });
            AddMask(0, true);

            base.Awake();
        }

        private void OnChange(EventContext context)
        {
            // Indexes 0 to 7 each select one MatData list; any other index leaves the shown list
            // as it was.
            int index = _view._box.selectedIndex;
            if (index == 0)
            {
                UpdateView(Core.App.Data.MatData.XingCaiList);
            }

            if (index == 1)
            {
                UpdateView(Core.App.Data.MatData.BoliList);
            }

            if (index == 2)
            {
                UpdateView(Core.App.Data.MatData.LQWList);
            }

            if (index == 3)
            {
                UpdateView(Core.App.Data.MatData.ZhuangQiangList);
            }

            if (index == 4)
            {
                UpdateView(Core.App.Data.MatData.DalishiList);
            }

            if (index == 5)
            {
                UpdateView(Core.App.Data.MatData.QiQiangList);
            }

            if (index == 6)
            {
                UpdateView(Core.App.Data.MatData.FloorList);
            }

            if (index == 7)
            {
                UpdateView(Core.App.Data.MatData.SlantList);
            }
        }

        private void ItemRenderer(int index, GObject item)
        {
            global::Design.UIMatItem cell = (global::Design.UIMatItem)item;
            var bean = _list[index];
            string url = bean.GetMinUrl();
            // The virtual list recycles cells, so the URL is stored on the cell and the texture
            // callback below applies only while the cell still carries that URL. A load that
            // finishes after the cell was reused for another swatch is dropped.
            cell.data = url;
            //如果本地缓存有该图片，则读取本地图片。
            ResouceUtil.Instance().LoadTextureByUrl(url, PathManager.MatMinPath(), (Texture2D texture) =>
            {
                if (Equals(cell.data, url)) cell._imgload.texture = new NTexture(texture);
            });
            cell._title.text = bean.Name;
            // Clearing first keeps one handler per reused cell; without it, each re-render would
            // stack another Change call with an old index.
            cell.onClick.Clear();
            cell.onClick.Add(() =>
            {
                bean.Change(index);
            });
        }

        protected override GComponent GetUIInstance()
        {
            return _view;
        }

        protected override void Start()
        {
            base.Start();
        }

        public void UpdateView(List<IMatBean> list)
        {
            // An empty list still replaces _list and sets the count to 0, so the grid empties
            // while the no-colour-card message is shown.
            if (list.Count == 0)
                Core.App.ShowMsg("无此类型色卡");
            _list = list;
            _view._list.numItems = list.Count;
        }
    }
}
