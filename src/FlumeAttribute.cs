/*
 * Links the flume page's delete and flip buttons and its XC selector to the FlumeBean stored by
 * Update, dispatching a FlumeAttributeEvent through the parent view after each change.
 */
using System;
using DestMath;

using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;

using Design;

public class FlumeAttribute
{
    private AttributeView _parent;
    public FlumeBean flumeBean;

    //检视面板 拖拽控制
    public FlumeAttribute(AttributeView parent)
    {
        _parent = parent;
        View()._btnDelete.onClick.Add(OnDeleteFlumeBtnClick);
        View()._btnFlip.onClick.Add(OnFlipFlumeBtnClick);
        View()._comXC.onChanged.Add(OnXCClick);
    }

    UIFlumeAttributeView View()
    {
        return _parent.View()._flume;
    }

    private void OnDeleteFlumeBtnClick()
    {
        _parent.dispatcher.Dispatch(new FlumeAttributeEvent(FlumeAttributeEvent.Type.Remove, flumeBean));
    }

    public void OnFlipFlumeBtnClick()
    {
        // Raised by one per click rather than toggled.
        flumeBean.IsNeedFlip++;
        _parent.dispatcher.Dispatch(new FlumeAttributeEvent(FlumeAttributeEvent.Type.Flip, flumeBean));
    }

    public void OnXCClick()
    {
        // Selector index 0 calls SetDefaultXingcai; any other index calls SetSepXC. The index
        // itself is kept in XC.
        flumeBean.XC = View()._comXC.selectedIndex;
        if (flumeBean.XC == 0)
        {
            flumeBean.SetDefaultXingcai();
        }
        else
        {
            flumeBean.SetSepXC();
        }
        _parent.dispatcher.Dispatch(new FlumeAttributeEvent(FlumeAttributeEvent.Type.UpdateXC, flumeBean));
    }

    //刷新水槽属性视图
    public void Update(FlumeBean flumeBean)
    {
        this.flumeBean = flumeBean;
    }
}
