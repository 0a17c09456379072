/*
 * Edits one canvas line from its attribute panel. Update loads the line and fills the fields.
 * Edits to wall height, wall thickness and the center toggle are written straight onto the bean as
 * they change. The length, split and delete buttons call the current house's canvas or dispatch an
 * event. Displayed values are 1000 times the bean's units.
 */
using SunHouse.Event;
using SunHouse.Bean;
using Assets.Scripts.App.Core;

public class LineAttribute
{
    private AttributeView _parent;

    public CanvasLineBean CanvasLineBean;
    public LineAttribute(AttributeView parent)
    {
        _parent = parent;

        View()._btnDaduan.onClick.Add(OnDaduan);

        View()._btnLenStart.onClick.Add(OnChangeStart);

        View()._btnLenEnd.onClick.Add(OnChangeEnd);

        // These handlers write to the bean on every change without sending an event, so
        // CanvasLineBean must already be set by Update.
        View()._btnCenter.onChanged.Add(() =>
        {
            CanvasLineBean.WallCenter = View()._btnCenter.selected;
        });

        View()._txtWallHeight._input.onChanged.Add(() =>
        {
            float wallHeight = UnitConversion.convertFloat(View()._txtWallHeight._input.text) / 1000;
            CanvasLineBean.WallHeight = wallHeight;
        });

        View()._txtWanllThick._input.onChanged.Add(() =>
        {
            float wallThick = UnitConversion.convertFloat(View()._txtWanllThick._input.text) / 1000;

            CanvasLineBean.WallThick = wallThick;
        });

        View()._btnDel.onClick.Add(()=> {
            SunHouseBean.Cur().CanvasBean.DelLine(CanvasLineBean);
        });
    }

    private Design.UILineAttributeView View()
    {
        return _parent.View()._line;
    }

    //修改线段长度
    private void OnChangeEnd(FairyGUI.EventContext context)
    {
        float length = UnitConversion.convertFloat(View()._txtHeight._input.text) / 1000;
        // The length comes from _txtHeight, which UpdateLen fills. OnChangeStart differs only in
        // passing Start instead of End as the point.
        SunHouseBean.Cur().CanvasBean.ChangeLineLen(CanvasLineBean, CanvasLineBean.End, length);
    }

    private void OnChangeStart(FairyGUI.EventContext context)
    {
        float length = UnitConversion.convertFloat(View()._txtHeight._input.text) / 1000;
        SunHouseBean.Cur().CanvasBean.ChangeLineLen(CanvasLineBean, CanvasLineBean.Start, length);
    }

    private void OnDaduan(FairyGUI.EventContext context)
    {
        int count = UnitConversion.convertInt(View()._txtDaduanCount._input.text);

        // A count of 1 or less leaves the line whole, so nothing is dispatched. After a split, the
        // selection is cleared.
        if (count <= 1)
        {
            return;
        }
        App.Dispatch(new CanvasLineEvent(CanvasLineEvent.Type.Daduan, CanvasLineBean, count));

        App.Dispatch(new SunHouse.Event.SelectEvent(SunHouse.Event.SelectEvent.Type.UnSelectAll));
    }

    #region 界面显示信息填入


    public void UpdateLen(string str)
    {
        View()._txtHeight._input.text = str;
    }

    public void UpdateWallHeight(string str)
    {
        View()._txtWallHeight._input.text = str;
    }

    public void UpdateWallThick(string str)
    {
        View()._txtWanllThick._input.text = str;
    }


    public void UpdateDaduan(string str)
    {
        View()._txtDaduanCount._input.text = str;
    }

    public void UpdateWallCenter(bool v)
    {
        View()._btnCenter.selected = v;
    }

    #endregion

    public void Update(CanvasLineBean canvasLineBean)
    {
        CanvasLineBean = canvasLineBean;
         
        // Values are not truncated, so a length of 1.5 shows as 1500 and fractional values keep
        // their decimals.
        UpdateLen((canvasLineBean.Len()*1000) + string.Empty);

        UpdateWallThick((canvasLineBean.WallThick*1000) + string.Empty);
        UpdateWallHeight((canvasLineBean.WallHeight*1000) + string.Empty);

        UpdateDaduan(2+ string.Empty);
        UpdateWallCenter(canvasLineBean.WallCenter);
    }
}
