/*
 * Builds a FairyGUI sky picker. On Awake it loads the Design package, creates the sky view and
 * fills a virtual list with one item per sky texture under Resources, labelling each item from a
 * line of a text asset. Clicking an item unloads the current sky and passes a new SkyBean, named
 * by that line, to the current SunHouseBean.
 */
using System;
using UnityEngine;
using Design;
using FairyGUI;
using Assets.Scripts.App.Core;
using DG.Tweening;
using SunHouse.Bean;
using Newtonsoft.Json;
using System.Text;
using Assets.House.Scripts.App.Module.SunHouse.Bean;

public class SkyListView : BaseView
{
    public UISkyView _view;

    private GList skyList;

    private Texture[] imgSky;

    private TextAsset textAssets;

    private string[] skyNames;

    public Material[] skyBox;

    public SkyBean skyBean;

    protected override void Awake()
    {
        UIPackage.AddPackage("UI/Design");

        DesignBinder.BindAll();

        _view = UISkyView.CreateInstance();

        GRoot.inst.AddChild(_view);

        imgSky = Resources.LoadAll<Texture>("Image/SekaList/SkyBox");

        textAssets = Resources.Load<TextAsset>("Txt/skyNames");

        string TxtString = Encoding.UTF8.GetString(textAssets.bytes);

        // Splitting on '\n' and then stripping '\r' gives the same names for LF and CRLF files;
        // names pair with textures by index, so the file's line order must follow the texture load
        // order.
        skyNames = TxtString.Split('\n');
        for (int i = 0; i < skyNames.Length; i++)
        {
            skyNames[i] = skyNames[i].Replace("\r", string.Empty);
        }
        GList list = _view._list;

        list.SetVirtual();

        list.itemRenderer = new ListItemRenderer(ItemRenderer);

        this.skyList = list;

        // The item count comes from the number of textures, not the number of names.
        this.skyList.numItems = imgSky.Length;

        AddMask(0, true);
        base.Awake();
    }

    private void ItemRenderer(int index, GObject item)
    {
        // The list is virtual, so items are reused. Each render replaces the reused button's click
        // handler.
        UIButtonSkyListItem skyBtn = (UIButtonSkyListItem)item;

        skyBtn._img.texture = new NTexture(imgSky[index]);

        skyBtn._txt.text = skyNames[index];

        skyBtn.onClick.Set(() =>
        {
            SkyFactory.UnLoad();
            // The index is captured per render call, so a click uses the index of the item it was
            // last rendered for.
            skyBean = new SkyBean(skyNames[index]);
            SunHouseBean.Cur().ChangeSky(skyBean);
        });
    }

    protected override GComponent GetUIInstance()
    {
        return _view;
    }
}
