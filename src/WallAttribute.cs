/*
 * Controller for the wall attribute panel. Its delete, inside/outside and size buttons each
 * dispatch a WallAttributeEvent with the current wallBean through the parent's dispatcher. Height
 * and thickness are shown multiplied by 1000 and divided by 1000 when sent. Update stores the wall
 * and fills both fields.
 */
using Assets.Scripts.Extensions;
using Design;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using UnityEngine;

public class WallAttribute
{
    AttributeView _parent;

    public WallBean wallBean;
    public WallAttribute(AttributeView parent)
    {
        _parent = parent;
        var view = View();
        view._btnOutsideWall.onClick.Add(OnOutSideWallBtnClick);
        view._btnInsideWall.onClick.Add(OnInSideWallBtnClick);
        view._btnChangeWallSize.onClick.Add(OnChangeSizeBtnClick);
        view._btnDeleteWall.onClick.Add(OnDeleteWallBtnClick);

        // Until other code shows them, only the delete button of these controls stays visible.
        view._btnOutsideWall.visible = false;
        view._btnInsideWall.visible = false;
        view._btnChangeWallSize.visible = false;
        view._txtWallHeight.visible = false;
        view._txtWallThick.visible = false;
    }

    UIWallAttributeView View()
    {
        return _parent.View()._wall;
    }

    void OnDeleteWallBtnClick(EventContext context)
    {
        Debug.LogError("删除此墙");
        _parent.dispatcher.Dispatch(new WallAttributeEvent(WallAttributeEvent.Type.Delete, this.wallBean));
    }

    void OnOutSideWallBtnClick(EventContext eventContext)
    {
        Debug.LogError("更改为外墙");
        _parent.dispatcher.Dispatch(new WallAttributeEvent(WallAttributeEvent.Type.ChangePos, this.wallBean, true));
    }

    void OnInSideWallBtnClick(EventContext eventContext)
    {
        Debug.LogError("更改为内墙");
        _parent.dispatcher.Dispatch(new WallAttributeEvent(WallAttributeEvent.Type.ChangePos, this.wallBean, false));
    }

    void OnChangeSizeBtnClick(EventContext eventContext)
    {
        Debug.LogError("更改高度和厚度");
        // TryParse leaves 0 when the text does not parse, so a bad field sends 0.
        float thick = 0;
        float height = 0;
        float.TryParse(View()._txtWallThick._input.text, out thick);
        float.TryParse(View()._txtWallHeight._input.text, out height);
        // The order is (height, thickness), e.g. 3000 and 240 become (3.0, 0.24).
        Vector2 sizeV2 = new Vector2(height / 1000, thick / 1000);
        _parent.dispatcher.Dispatch(new WallAttributeEvent(WallAttributeEvent.Type.ChangeSize, this.wallBean, sizeV2));
    }

    public void Update(WallBean wallBean)
    {
        this.wallBean = wallBean;
        // Values go out as float strings, e.g. a height of 2.8 shows as 2800.
        View()._txtWallHeight._input.text = wallBean.GetHeight() * 1000 + string.Empty;
        View()._txtWallThick._input.text = wallBean.GetThick() * 1000 + string.Empty;
    }
}
