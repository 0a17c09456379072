/*
 * Lists the window templates that match a vertex count, for the plane held by the parent
 * PlaneAttribute. Update loads the templates and must run first, since _windowsTmpBeans and _view
 * start null. Each row loads its picture and, if the file is not on disk, downloads its command
 * file. Clicking the picture sets the plane's SoucePlaneGUID to the template name and requests
 * EditWithCC. The close button asks for confirmation before removing the template and reloading
 * the list.
 */
using Assets.Comm.Scripts;
using Assets.House.Scripts.App.Module.WindowsTmp.Bean;
using Assets.House.Scripts.Net;
using Assets.Scripts.App.Core;
using Design;
using FairyGUI;
using SunHouse.Bean;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class WindowsList
{
    private GList _list;
    private int _vertexCount;
    private AttributeView _view;
    private PlaneAttribute _parent;

    public WindowsList(PlaneAttribute parent)
    {
        this._parent = parent;
        _list = parent.View()._windowsList;
        _list.SetVirtual();
        _list.itemRenderer = ItemRenderer;
        parent.View()._btnBack.onClick.Add(OnExisWindows);
    }

    /// <summary>
    /// Reads the parent's bean on every access, so a click uses the plane that is selected at click
    /// time.
    /// </summary>
    private SunHousePlaneBean SunHousePlaneBean
    {
        get
        {
            return _parent.SunHousePlaneBean;
        }
    }

    private void OnExisWindows(EventContext context)
    {
        _parent.View()._planeCtr.selectedIndex = 1;
    }

    private void ItemRenderer(int index, GObject item)
    {
        UIWindowsItem cell = item as UIWindowsItem;
        WindowsTmpBean bean = _windowsTmpBeans[index];
        string name = bean.Name;
        LoadTexture(cell, name);
        LoadCmd(cell, name);
        cell._img.onClick.Clear();
        cell._img.onClick.Add(() =>
        {
            SunHouseHelper.IsCreateFrameWindowsDB = true;
            SunHousePlaneBean.SoucePlaneGUID = name;

            _view.dispatcher.Dispatch(new PlaneAttributeEvent(PlaneAttributeEvent.Type.EditWithCC, SunHousePlaneBean));
        });
        cell._btnClose.onClick.Clear();
        cell._btnClose.onClick.Add(() =>
        {
            Action action = () =>
            {
                App.Data.WindowsTmpData.Remove(bean);
                Refresh();
            };
            App.ShowDilog("确定删除?", action);
        });

    }

    private void LoadCmd(UIWindowsItem cell, string name)
    {
        string path = SunHouseHelper.CCCmdExportPath + name;
        // A file already at the export path skips the download.
        if (File.Exists(path))
        {
            return;
        }
        string url = $"http://records.example/SunHouse/Records/" + name;
        DownloadManager.Download(url, path, null, null, null, null);
    }

    private void LoadTexture(UIWindowsItem cell, string name)
    {
        string path = SunHouseHelper.CCFileExportPath;
        string url = $"http://records.example/SunHouse/Records/" + name + "." +SunHouseHelper.CCPictureSuffix;
        cell.data = url;
        ResouceUtil.Instance().LoadTextureByUrl(url, path, (texture) =>
        {
            if (Equals(cell.data, url)) cell._img.texture = new NTexture(texture);
        });
    }

    private List<WindowsTmpBean> _windowsTmpBeans;

    public void Update(int vertexCount, AttributeView view)
    {
        _windowsTmpBeans = App.Data.WindowsTmpData.GetListByVertexCount(vertexCount);
        _view = view;
        this._vertexCount = vertexCount;
        _list.numItems = _windowsTmpBeans.Count;
    }

    /// <summary>
    /// Queries the data again with the stored count and view, so a removed template drops out and
    /// numItems shrinks.
    /// </summary>
    private void Refresh()
    {
        Update(_vertexCount, _view);
    }
}
