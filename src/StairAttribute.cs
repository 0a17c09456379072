/*
 * Shows material choices for the selected stair in two virtual lists, one setting StairTextureUrl
 * and one setting RollTextureUrl, plus delete and flip buttons. Both lists render from the
 * combined list built by GetMats. UpdateBean sets the bean and both item counts, so it must run
 * before any row is clicked. A click stores the material Url on the bean and calls ChangeStairMat
 * on the current house.
 */
using Assets.House.Scripts.App.Module.WindowsTmp.Bean;
using Assets.Scripts.App.Core;
using Design;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using System;
using System.Collections.Generic;

public class StairAttribute
{
    private AttributeView _parent;
    public StairsBean StairBean;
    public StairAttribute(AttributeView parent)
    {
        _parent = parent;
        View()._BtnDelete.onClick.Add(OnDelete);
        View()._stairSekaList.SetVirtual();
        View()._stairSekaList.itemRenderer = StairRenderer;
        View()._rollSekaList.SetVirtual();
        View()._rollSekaList.itemRenderer = RollRenderer;
        View()._BtnCal.onClick.Add(OnFlip);
    }

    private UIStairAttributeView View()
    {
        return _parent.View()._stair;
    }

    private void OnFlip(EventContext context)
    {
        App.Dispatch(new StairsEvent(StairsEvent.Type.Flip, StairBean));

    }
    private List<IMatBean> GetMats()
    {
        // Joins five material lists in a fixed order, so a row index points to the same material
        // in both renderers. For example, with 3 floor entries, index 3 is the first XingCai item
        // and index 4 the second.
        List<IMatBean> mats = new List<IMatBean>();

        mats.AddRange(App.Data.MatData.FloorList);
        mats.AddRange(App.Data.MatData.XingCaiList);
        mats.AddRange(App.Data.MatData.DalishiList);
        mats.AddRange(App.Data.MatData.QiQiangList);
        mats.AddRange(App.Data.MatData.ZhuangQiangList);
        return mats;
    }
    private void RollRenderer(int index, GObject item)
    {
        UIStairMatItem cell = item as UIStairMatItem;
        IMatBean bean = GetMats()[index];
        string url = bean.GetMinUrl();
        // cell.data holds the URL last requested for this recycled cell, and the load callback
        // applies the texture only if it still matches.
        cell.data = url;
        ResouceUtil.Instance().LoadTextureByUrl(url, PathManager.MatMinPath(), (texture) =>
        {
            if (Equals(cell.data, url)) cell._img.texture = new NTexture(texture);
        });
        cell.onClick.Clear();
        cell.onClick.Add(() =>
        {
            // Stair type 1 is refused with a message before the Url is stored, so the bean stays
            // unchanged.
            if (StairBean.StairType == 1)
            {
                App.ShowMsg("普通楼梯没有扶手");
                return;
            }
            StairBean.RollTextureUrl = bean.Url;
            SunHouseBean.Cur().ChangeStairMat(StairBean);
        });
    }

    private void StairRenderer(int index, GObject item)
    {
        UIStairMatItem cell = item as UIStairMatItem;
        IMatBean bean = GetMats()[index];
        string url = bean.GetMinUrl();
        cell.data = url;
        ResouceUtil.Instance().LoadTextureByUrl(url, PathManager.MatMinPath(), (texture) =>
        {
            if (Equals(cell.data, url)) cell._img.texture = new NTexture(texture);
        });
        cell.onClick.Clear();
        cell.onClick.Add(() =>
        {
            StairBean.StairTextureUrl = bean.Url;
            SunHouseBean.Cur().ChangeStairMat(StairBean);
        });
    }


    private void ShowStairParView(EventContext context)
    {
        StairChangeParamView view = UIManager<StairChangeParamView>.ShowView();
        view.UpdateView(StairBean);
    }

    private void OnDelete(EventContext context)
    {
        SunHouseBean.Cur().DelStairs(StairBean);
    }

    internal void UpdateBean(StairsBean bean)
    {
        StairBean = bean;
        View()._stairSekaList.numItems = GetMats().Count;
        View()._rollSekaList.numItems = GetMats().Count;
    }
}
