/*
 * Shows a virtual list of material thumbnails inside the parent PlaneAttribute view, and each
 * UpdateView call swaps in its rows and callbacks. The caller passes the rows, an action for a
 * clicked row and a default action. The renderer binds each recycled cell to its row, and its
 * click dispatches UnSelectAll before calling the row action. The default button runs the stored
 * default action and then dispatches UnSelectAll, and the back button returns the shared _planeCtr
 * to page 1. UpdateView must run before rows render or the default button is pressed, because
 * _data and both callbacks start null.
 */
using Design;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using System;
using System.Collections.Generic;

namespace Assets.House.Scripts.App.Module.SunHouseAttribute.View.Plane
{
    public class SekaList
    {
        private GList _list;
        private PlaneAttribute _parent;
        private List<IMatBean> _data;
        private Action<UIMatItem, IMatBean> _onClick;
        private Action _onDefault;
        private Dictionary<UIMatItem, IMatBean> _cellBeans = new Dictionary<UIMatItem, IMatBean>();
        public SekaList(PlaneAttribute parent)
        {
            _parent = parent;
            _list = parent.View()._sekaList;
            _list.SetVirtual();
            _list.itemRenderer = ItemRenderer;
            parent.View()._btnSekaBack.onClick.Add(OnExitSeka);
            parent.View()._btnSekaDefault.onClick.Add((EventContext _) =>
            {
                _onDefault();
                Assets.Scripts.App.Core.App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
            });
        }

        private void OnExitSeka(EventContext context)
        {
            _parent.View()._planeCtr.selectedIndex = 1;
        }

        private void ItemRenderer(int index, GObject item)
        {
            IMatBean bean = _data[index];
            UIMatItem cell = item as UIMatItem;
            // The thumbnail loads asynchronously, so it is applied only if the cell still shows
            // this row.
            _cellBeans[cell] = bean;
            ResouceUtil.Instance().LoadTextureByUrl(bean.GetMinUrl(), PathManager.MatMinPath(), (texture) =>
            {
                IMatBean current;
                if (!_cellBeans.TryGetValue(cell, out current) || current != bean) return;
                cell._imgload.texture = new NTexture(texture);
            });
            cell._title.text = bean.Name;
            // Virtual lists reuse cells, so the old handler is cleared first. Without this, a
            // reused cell would fire the handlers of every row it ever showed.
            cell.onClick.Clear();
            cell.onClick.Add(() =>
            {
                Assets.Scripts.App.Core.App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
                _onClick(cell, bean);
            });
        }

        public void UpdateView(List<IMatBean> data, Action<UIMatItem, IMatBean> onClick, Action action)
        {
            _data = data;
            _onClick = onClick;
            _onDefault = action;
            // Setting numItems makes the virtual list render its visible rows again, and the
            // renderer then reads the new _data and callbacks.
            _list.numItems = _data.Count;
        }
    }
}
