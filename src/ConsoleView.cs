/*
 * Shows log entries from LogUtils in a virtual FairyGUI list drawn at sortingOrder 1000. ShowLog
 * opens the view and calls UpdateView, which sets the row count. The list then calls ItemRenderer
 * for each visible row, reading that log entry by index. The close button only toggles the list's
 * visibility and leaves the view itself open.
 */
using System;
using Assets.Scripts.App.Scene;
using FairyGUI;
using Tips;
using UnityEngine;

using Assets.Scripts.App.Core;
using Assets.Scripts.Utils;
using Assets.House.Scripts.Utils;

internal class ConsoleView : BaseView
{
    UIConsoleView _view;
    protected override FairyGUI.GComponent GetUIInstance()
    {
	    return _view;

    }
    protected override void Awake()
    {
        UIPackage.AddPackage("UI/Tips");
        TipsBinder.BindAll();
        _view = UIConsoleView.CreateInstance();
        GRoot.inst.AddChild(_view);
        // A virtual list creates items only for visible rows, so it must be set before numItems is
        // assigned.
        _view._list.SetVirtual();
        _view._list.itemRenderer = ItemRenderer;
        _view.sortingOrder = 1000;
        _view._btnClose.onClick.Add(() => { {
                bool visible = _view._list.visible;
                _view._list.visible = !visible;
            } });
        base.Awake();
    }

    private void ItemRenderer(int index, GObject item)
    {
        // The row count comes from UpdateView, so logs added later stay hidden until UpdateView
        // runs again.
        var log = LogUtils.Instance().Logs()[index];
        UIConsoleItem com = (UIConsoleItem)item;
        com._txtContent.text = log.Content;
    }

    protected override void Start()
    {
        base.Start();
    }

    public void UpdateView()
    {
        _view._list.numItems = LogUtils.Instance().Logs().Count;
    }

    public static void ShowLog()
    {
        try
        {
            ConsoleView view = UIManager<ConsoleView>.ShowView();
            view.UpdateView();
        }
        catch (Exception)
        {
            throw;
        }
    }

}
