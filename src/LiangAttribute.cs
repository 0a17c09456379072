/*
 * Binds the beam attribute panel to one beam bean. The constructor wires each control once, and
 * Update points the panel at a beam and refills its fields. Each handler reads a field, divides it
 * by 1000 to undo the display scale, and then either calls the bean or dispatches an event. Some
 * events go through the global App.Dispatch and others through the parent view's dispatcher.
 * Handlers use SunHouseLiangBean, which Update assigns, so Update must run before the controls are
 * used.
 */
using System.Collections.Generic;
using SunHouse.Event;
using Assets.Scripts.App.Core;
using Newtonsoft.Json;

public class LiangAttribute
{
    /// <summary>
    /// The owning attribute view; View() reaches the beam sub-panel through it on every call
    /// instead of caching it.
    /// </summary>
    private AttributeView _parent;

    public SunHouseLiangBean SunHouseLiangBean;
    /// <summary>
    /// Handlers read SunHouseLiangBean at click time, so later Update calls retarget them without
    /// rewiring.
    /// </summary>
    public LiangAttribute(AttributeView parent)
    {
        _parent = parent;

        View()._btnChange.onClick.Add(OnChangeHeight);

        View()._btnDengfen.onClick.Add(OnDengfen);

        View()._btnDel.onClick.Add(OnDel);

        View()._btnLenStart.onClick.Add(OnChangeLiangStart);

        View()._btnLenEnd.onClick.Add(OnChangeLiangEnd);

        View()._btnLen.onClick.Add(OnChangeStartAndEnd);

        View()._btnExtension.onClick.Add(OnExtensionLiang);
        View()._btnExtentEnd.onClick.Add(OnExtentEnd);

        View()._btnChangeDir.onClick.Add(OnChangeDir);
        View()._btnMove.onClick.Add(OnMove);

        View()._btnHu.onClick.Add(OnHu);

        View()._btnZhuangjiao.onClick.Add(OnZhuangJiaoYuanHu);

        View()._btnEditXC.onClick.Add(OnEditXC);

        View()._btnCreateVertex.onClick.Add(OnCreateVertex);

        // In a virtual list only the visible cells exist, and ItemRenderer fills them by index as
        // they scroll in.
        View()._sekaList.SetVirtual();
        View()._sekaList.itemRenderer = ItemRenderer;

    }

    private Design.UILiangAttributeView View()
    {
        return _parent.View()._liang;
    }

    /// <summary>
    /// Rebuilt on each call by concatenating four material lists in a fixed order, and both
    /// ItemRenderer's index and Update's numItems rely on that order. For example, with 3 XingCai
    /// items, index 3 is the first QiQiang item.
    /// </summary>
    private List<IMatBean> LiangMatList()
    {
        List<IMatBean> list = new List<IMatBean>();
        list.AddRange(App.Data.MatData.XingCaiList);
        list.AddRange(App.Data.MatData.QiQiangList);
        list.AddRange(App.Data.MatData.DalishiList);
        list.AddRange(App.Data.MatData.ZhuangQiangList);
        return list;
    }

    void ItemRenderer(int index, FairyGUI.GObject item)
    {
        Design.UILiangMatItem cell = (Design.UILiangMatItem)item;

        var bean = LiangMatList()[index];
        var minUrl = bean.GetMinUrl();
        // Tagging the cell with its URL before the load starts is what lets the texture callback
        // detect reuse.
        cell.data = minUrl;
        ResouceUtil.Instance().LoadTextureByUrl(
            minUrl,
          PathManager.MatMinPath(),
          (texture) =>
          {
              // The texture loads asynchronously. If the cell has been reused for another row by
              // the time it arrives, the texture is not applied.
              if (!object.Equals(cell.data, minUrl)) return;
              cell._img.texture = new FairyGUI.NTexture(texture);
          });

        // Cells are reused across rows, so the old click handler is cleared first; otherwise one
        // click would apply every texture the cell has shown.
        cell.onClick.Clear();
        cell.onClick.Add(() =>
        {
            SunHouseLiangBean.TextureUrl = bean.Url;

            App.Dispatch(new UpdateLiangEvent(UpdateLiangEvent.Type.UpdateTexture,SunHouseLiangBean));
        });
    }

    private void OnEditXC()
    {
        var view = UIManager<XCEditView>.ShowView();
        view.Liang = SunHouseLiangBean;
        view.parent = _parent;

    }

    private void OnCreateVertex(FairyGUI.EventContext context)
    {
        int value = UnitConversion.convertInt(View()._txtVertexCount._input.text);

        if (value == 0) return;

        SunHouseLiangBean.CreateVertexs(value);

    }
    private void OnZhuangJiaoYuanHu(FairyGUI.EventContext context)
    {
        SunHouseLiangBean.CreateCornerArc();
    }

    private void OnHu(FairyGUI.EventContext context)
    {
        var str = View()._txtHu._input.text;
        // Uses the same 1000 scale as the length fields and is applied along the normalized
        // current move direction.
        float f = UnitConversion.convertFloat(str) / 1000;

        var moveDir = SunHouseLiangBean.GetNowMoveDir();

          SunHouseLiangBean.SetHu(f, moveDir.normalized);
    }

    private void OnMove(FairyGUI.EventContext context)
    {
        var str = View()._txtKuozhanLen._input.text;
        float f = UnitConversion.convertFloat(str) / 1000;
        // Zero means there is nothing to move, so no event is sent. For example, "250" becomes
        // 0.25 and the beam shifts 0.25 along its current move direction.
        if (f == 0) return;

        var moveDir = SunHouseLiangBean.GetNowMoveDir();

        App.Dispatch(new MoveLiangEvent(MoveLiangEvent.Type.MoveLiang, SunHouseLiangBean, moveDir.normalized * f));
    }

    private void OnChangeDir(FairyGUI.EventContext context)
    {
        var nextMoveDir = SunHouseLiangBean.GetNextMoveDir();//这是单位向量

      var center=  SunHouseLiangBean.Center();//中心点
        // The next move direction is a unit vector, so the axis runs exactly one unit from the
        // beam's center.
        var end = center + nextMoveDir;
        App.Dispatch(new UpdateMoveAxisEvent(UpdateMoveAxisEvent.Type.UpdateMoveAxis, center, end,false));
    }

    private void OnExtensionLiang(FairyGUI.EventContext context)
    {
        var str = View()._txtKuozhanLen._input.text;
        float f = UnitConversion.convertFloat(str) / 1000;
        if (f == 0) return;

        App.Dispatch(new ExtensionLiangEvent(ExtensionLiangEvent.Type.ExtensionLiang, SunHouseLiangBean, SunHouseLiangBean.GetNowMoveDir(), f));
    }

    private void OnExtentEnd(FairyGUI.EventContext context)
    {
        var str = View()._txtKuozhanLen._input.text;
        float f = UnitConversion.convertFloat(str) / 1000;
        if (f == 0) return;

        App.Dispatch(new ExtensionLiangEvent(ExtensionLiangEvent.Type.ExtentEnd, SunHouseLiangBean, f));
    }

    private void OnExtensionBothEnds()
    {

    }

    /// <summary>
    /// The three length buttons share _txtLen and differ only in the event type sent to the parent
    /// dispatcher.
    /// </summary>
    private void OnChangeStartAndEnd(FairyGUI.EventContext context)
    {
        var str = View()._txtLen._input.text;
        float f = UnitConversion.convertFloat(str) / 1000;

        _parent.dispatcher.Dispatch(new LiangAttributeEvent(LiangAttributeEvent.Type.ChangeStartAndEnd, SunHouseLiangBean, f, string.Empty));
    }

    private void OnChangeLiangEnd(FairyGUI.EventContext context)
    {
        var str = View()._txtLen._input.text;
        float f = UnitConversion.convertFloat(str) / 1000;

        _parent.dispatcher.Dispatch(new LiangAttributeEvent(LiangAttributeEvent.Type.ChangeLenEnd, SunHouseLiangBean, f, string.Empty));
    }

    private void OnChangeLiangStart(FairyGUI.EventContext context)
    {
        var str = View()._txtLen._input.text;
        float f = UnitConversion.convertFloat(str) / 1000;

        _parent.dispatcher.Dispatch(new LiangAttributeEvent(LiangAttributeEvent.Type.ChangeLenStart, SunHouseLiangBean, f, string.Empty));
    }

    private void OnDel(FairyGUI.EventContext context)
    {
        _parent.dispatcher.Dispatch(new LiangAttributeEvent(LiangAttributeEvent.Type.Del, SunHouseLiangBean));
    }
    private void OnDengfen(FairyGUI.EventContext context)
    {
        var str = View()._txtDengfen._input.text;
        int dengfenCount = UnitConversion.convertInt(str);

        // A count below two is not a division, so nothing is sent.
        if(dengfenCount<2)
        {
            return;
        }

        System.Action DengFen = () =>
        {
            _parent.dispatcher.Dispatch(new LiangAttributeEvent(LiangAttributeEvent.Type.Dengfen, SunHouseLiangBean, dengfenCount));
        };


        // Counts above 10 go through a dialog that is handed the dispatch as its callback. For
        // example, 5 dispatches at once, while 12 shows the dialog first.
        if (dengfenCount>10)
        {
            App.ShowDilog("等分数量过多,继续可能造成卡顿",DengFen);
        }
        else
        {
            DengFen();
        }


        
    }

    private void OnChangeHeight(FairyGUI.EventContext context)
    {
        float height = UnitConversion.convertFloat(View()._txtHeight._input.text) / 1000;

        _parent.dispatcher.Dispatch(new LiangAttributeEvent(LiangAttributeEvent.Type.ChangeHeight, SunHouseLiangBean, height));
    }

    //修改高度
    public void SetHeight(string str)
    {
        View()._txtHeight._input.text = str;
    }

    //修改长度
    public void SetLen(string str)
    {
        View()._txtLen._input.text = str;
    }

    /// <summary>
    /// Resets the inputs to a division count of 2 and a step of 1000, which is 1.0 after the
    /// handlers divide, and takes height and length from the bean.
    /// </summary>
    public void Update(SunHouseLiangBean sunHouseLiangBean)
    {
        SunHouseLiangBean = sunHouseLiangBean;
        View()._txtDengfen._input.text = 2 + string.Empty;

        // Scaled by 1000 and truncated by the int cast, so a center y of 2.3456 shows as 2345.
        var height = (int)(sunHouseLiangBean.Center().y * 1000);
        SetHeight(height + string.Empty);

        var len = (int)(sunHouseLiangBean.Len() * 1000);
        SetLen(len + string.Empty);

        View()._txtKuozhanLen._input.text = 1000 + string.Empty;


        // Setting numItems makes the virtual list re-render its cells through ItemRenderer.
        View()._sekaList.numItems = LiangMatList().Count;
    }
}
