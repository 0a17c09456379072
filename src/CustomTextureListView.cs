/*
 * Shows a virtual list of custom textures from one of two CustomTextureInfo sources, official or
 * the user's own, chosen through _typeBox. SetDataType swaps the source and loads its first data.
 * A pull-up at the end of the list asks the same source for more, and _pullData allows only one
 * such load at a time. The footer's c1 controller shows the state: 0 after a reset or new data, 1
 * while loading, 2 when nothing new came back. Clicking an item dispatches a CustomTextureEvent
 * Select carrying its bean.
 */
using Assets.Comm.Scripts;
using Assets.House.Scripts.App.Data;
using Assets.Scripts.App.Core;
using Design;
using FairyGUI;
using System;
using System.Collections.Generic;
using UnityEngine;

class CustomTextureListView : BaseView
{
	UICustomTextureListView _view;

    List<CustomTextureBean> _data;

    private CustomTextureInfo _info;

    /// <summary>
    /// True from the start of a pull-up load until its callback runs; any pull-up in between is
    /// ignored.
    /// </summary>
    private bool _pullData;

    public CustomTextureListView()
	{
     
	}

	protected override GComponent GetUIInstance()
	{
		return _view;
	}

	protected override void Awake()
	{
		UIPackage.AddPackage("UI/Design");
		DesignBinder.BindAll();
		_view = UICustomTextureListView.CreateInstance();
		GRoot.inst.AddChild(_view);

        _view._btnUpload.onClick.Add(() => {
            string url = SunHouseHelper.ServerApiWeb + "/admin/pictures";
            Application.OpenURL(url);

        });


        base.Awake();

        _view._typeBox.onChanged.Add(OnTypeChange);
        _view._customTextureList.scrollPane.onPullUpRelease.Add(OnPullUpToRefresh);

        // The _data.Count read below needs _data to be set by now, which requires GetInitData to
        // have called initDataComplete before returning.
        SetDataType(0);
        _view._customTextureList.SetVirtual();
        _view._customTextureList.itemRenderer = ItemRender;
        _view._customTextureList.numItems = _data.Count;
    }

    /// <summary>
    /// Type 0 picks the official source and 1 the user's own; any other value keeps the previous
    /// _info. The footer goes back to state 0 with no height locked before the new data arrives.
    /// </summary>
    void SetDataType(int type)
    {
        SetFooterSelectedIndex(0);
        _view._customTextureList.scrollPane.LockFooter(0);

        Action<List<CustomTextureBean>> initDataComplete = (data) =>
        {
            _data = data;
            _view._customTextureList.numItems = data.Count;
        };
        if (type == 0)
        {
            _info = App.Data.CustomTextureData.OfficialTextureInfo;


        }
        if (type == 1)
        {
            _info = App.Data.CustomTextureData.SelfTextureInfo;


        }
        _info.GetInitData(initDataComplete);

    }

    void OnTypeChange(EventContext context)
    {
        int index = _view._typeBox.selectedIndex;
        SetDataType(index);
    }

    GComponent SetFooterSelectedIndex(int index)
    {
        var footer = _view._customTextureList.scrollPane.footer;
        footer.GetController("c1").selectedIndex = index;
        return footer;
    }
    /// <summary>
    /// Locking the footer at its own height keeps the loading footer in view while LoadData runs.
    /// </summary>
    void OnPullUpToRefresh(EventContext context)
    {
        if (_pullData)
        {
            return;
        }
        Debug.Log("上拉刷新");

        var footer = SetFooterSelectedIndex(1); ;
        _view._customTextureList.scrollPane.LockFooter(footer.sourceHeight);

        CustomTextureInfo.LoadDataComplete loadDataComplete = (data, haveNewData) =>
        {
            _pullData = false;

            // On new data the footer is reset and the item count taken from data, so data stands
            // for the whole list to show. Otherwise, state 2 stays locked open at the footer's
            // height.
            if (haveNewData)
            {
                SetFooterSelectedIndex(0);
                _view._customTextureList.scrollPane.LockFooter(0);
                _data = data;
                _view._customTextureList.numItems = data.Count;
            }
            else
            {
                SetFooterSelectedIndex(2);
                    _view._customTextureList.scrollPane.LockFooter(footer.sourceHeight);
            }
        };

        // The flag is set before LoadData, so a callback that runs at once still leaves it false
        // afterwards.
        _pullData = true;
        _info.LoadData(loadDataComplete);
    }

    void ItemRender(int index, GObject item)
    {
        UIDecorationItem cell = (UIDecorationItem)item;
        CustomTextureBean bean = _data[index];
        cell._txt.text = bean.Name;


        // Virtual cells are reused across indexes, so the old handler is cleared before this
        // bean's handler is added.
        cell.onClick.Clear();
        cell.onClick.Add(() => {
            App.Dispatch(new CustomTextureEvent(CustomTextureEvent.Type.Select, bean));
        });
        LoadImage(cell, bean);

    }

    private void LoadImage(UIDecorationItem cell, CustomTextureBean bean)
    {
        string url = bean.GetMinUrl();
        string dir = PathManager.CustomTextureMinDir();
        cell.data = url;
        // The callback can arrive after the cell has been reused for another index, so the image
        // is only applied while the cell still shows this url.
        ResouceUtil.Instance().LoadTextureByUrl(url, dir, (texture) => { if (Equals(cell.data, url)) cell._img.texture = new NTexture(texture); });
    }


    protected override void Start()
	{
		base.Start();



    }
}
