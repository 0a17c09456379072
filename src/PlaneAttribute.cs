/*
 * Drives the plane attribute panel. PlaneAttribute builds its sub-components once and passes
 * itself to each, so they can reach the plane bean, the panel view and the parent dispatcher.
 * Update stores the selected plane before refreshing the plane and top sub-panels. AttributeCom
 * handles the move, extend, beam-creation, arc and delete buttons; each reads text fields and
 * either dispatches an event or calls the house bean directly.
 */
using SunHouse.Event;
using SunHouse.Bean;
using Assets.Scripts.App.Core;
using Assets.House.Scripts.App.Module.SunHouseAttribute.View.Plane;


class AttributeCom
{
    private PlaneAttribute _parent;
    public AttributeCom(PlaneAttribute parent)
    {
        _parent = parent;

        View()._btnMove.onClick.Add(OnMovePlane);

        View()._btnExtension.onClick.Add(OnExtensionPlane);

        View()._btnCreateLiang.onClick.Add(OnCreateLiang);

        View()._btnDel.onClick.Add(OnDel);

        View()._btnHu.onClick.Add(OnHu);
    }

    private Design.UIPlaneAttribute1 View()
    {
        return _parent.View()._attribute;
    }

    /// <summary>
    /// Read through the parent on every access, so AttributeCom always acts on the plane last
    /// passed to PlaneAttribute.Update.
    /// </summary>
    private SunHousePlaneBean SunHousePlaneBean
    {
        get
        {
            return _parent.SunHousePlaneBean;
        }
    }

    private void OnMovePlane(FairyGUI.EventContext context)
    {
        // Moves along the plane normal by the typed amount divided by 1000; for example, "500"
        // shifts the plane 0.5 along the normalized normal.
        var dir = SunHousePlaneBean.Normal();

        float f = UnitConversion.convertFloat(View()._txtLen._input.text) / 1000;

        App.Dispatch(new MovePlaneEvent(MovePlaneEvent.Type.MovePlane, SunHousePlaneBean, dir.normalized * f));

    }
    private void OnExtensionPlane(FairyGUI.EventContext context)
    {
        // Unlike moving, extending by zero is refused with a tip and no event is sent.
        float f = UnitConversion.convertFloat(View()._txtLen._input.text) / 1000;

        if (f == 0)
        {
            App.ShowTips("请输入扩展长度");
            return;
        }

        App.Dispatch(new ExtensionPlaneEvent(ExtensionPlaneEvent.Type.ExtensionPlane, SunHousePlaneBean, f));
    }



    private void OnCreateLiang(FairyGUI.EventContext context)
    {
        int heng = UnitConversion.convertInt(View()._txtHengliang._input.text);
        int shu = UnitConversion.convertInt(View()._txtShuliang._input.text);
        // Both counts are stored on the bean before dispatch, so the event carries a plane that
        // already holds them.
        SunHousePlaneBean.HengLiangCount = heng;
        SunHousePlaneBean.ShuLiangCount = shu;
        App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.UpdatePlane, SunHousePlaneBean));
    }

    private void OnHu(FairyGUI.EventContext context)
    {
        // Parsed as an integer and sent as typed, without the division by 1000 used by the other
        // fields.
        int height = UnitConversion.convertInt(View()._txtHugao._input.text);
        _parent.Parent().dispatcher.Dispatch(new PlaneAttributeEvent(PlaneAttributeEvent.Type.SetHu,
            SunHousePlaneBean, height));
    }

    private void OnDel(FairyGUI.EventContext context)
    {
        SunHouseBean.Cur().DelPlane(SunHousePlaneBean);
    }




}



public class PlaneAttribute
{
    private AttributeView _parent;

    private WindowsList _list;
    private SekaList _sekaList;

    private AttributeCom _attributeCom;
    private PlanePlaneAttribute _pingMianCom;

    private PlaneTopAttribute _dingCom;

    public SunHousePlaneBean SunHousePlaneBean;

    public PlaneAttribute(AttributeView parent)
    {
        _parent = parent;

        _list = new WindowsList(this);
        _sekaList = new SekaList(this);

        _attributeCom = new AttributeCom(this);

        _pingMianCom = new PlanePlaneAttribute(this);

        _dingCom = new PlaneTopAttribute(this);
    }

    public AttributeView Parent()
    {
        return _parent;
    }

    public Design.UIPlaneAttributeView View()
    {
        return _parent.View()._plane;
    }

    public WindowsList WindowsList()
    {
        return _list;
    }

    public SekaList SekaList()
    {
        return _sekaList;
    }

    public void Update(SunHousePlaneBean sunHousePlaneBean)
    {
        // Assigned first so that AttributeCom, which reads the plane through this field, sees the
        // new plane. _list and _sekaList are not refreshed here.
        SunHousePlaneBean = sunHousePlaneBean;

        _pingMianCom.Update(sunHousePlaneBean);
        _dingCom.Update(sunHousePlaneBean);
    }
}
