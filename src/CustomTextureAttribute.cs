/*
 * Binds the custom texture page to a CustomTextureBean. Update stores the object and fills width,
 * height, thickness and ground height from its scale and position. The buttons read those fields
 * back, convert them and write them to the object, or send a rotation event. Sizes are kept on the
 * object as millimetres / 2000 and heights as millimetres / 1000.
 */
using Assets.Scripts.App.Core;
using Design;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using System;
using UnityEngine;

public class CustomTextureAttribute
{
    private AttributeView _parent;
    private CustomTextureBean CustomTextureBean;

    public CustomTextureAttribute(AttributeView parent)
    {
        _parent = parent;
        View()._btnRotation.onClick.Add(OnRation);
        View()._btnChangeScale.onClick.Add(OnScale);
        View()._btnDel.onClick.Add(OnDel);
        View()._btnChangeHeight.onClick.Add(OnHeight);
        View()._btnChangez.onClick.Add(OnChangeZ);
    }

    UICustomTextureAttribute View()
    {
        return _parent.View()._customTexture;
    }

    private void OnChangeZ(EventContext context)
    {
        // Moves along the surface normal from the current position, so each click adds to the last
        // one. Entering 200 shifts the texture by 0.2 along the normal.
        float height = UnitConversion.convertFloat(View()._txtz._input.text) / 1000;
        Vector3 pos = CustomTextureBean.Position + CustomTextureBean.Normal.normalized * height;
        CustomTextureBean.SetPosition(pos);
    }
    private void OnHeight(EventContext context)
    {
        float height = UnitConversion.convertFloat(View()._txtLidiHeight._input.text);
        // Unlike OnChangeZ, this sets the Y coordinate outright and keeps X and Z.
        CustomTextureBean.SetPosition(new Vector3(CustomTextureBean.Position.x, height / 1000, CustomTextureBean.Position.z));
    }
    private void OnRation(EventContext context)
    {
        float angle = UnitConversion.convertFloat(View()._txtAngle._input.text);
        // Rotation is not applied here; the angle travels in the event for its listener.
        App.Dispatch(new CustomTextureEvent(CustomTextureEvent.Type.Rotation, CustomTextureBean, angle));
    }

    private void OnDel(EventContext context)
    {
        SunHouseBean.Cur().DelCustomTexture(CustomTextureBean);
    }

    private void OnScale(EventContext context)
    {
        float width = UnitConversion.convertFloat(View()._txtWidth._input.text);
        float height = UnitConversion.convertFloat(View()._txtHeight._input.text);
        float thickness = UnitConversion.convertFloat(View()._txtHoudu._input.text);
        // Any value under 0.001 is replaced by 1, the user is told, and the field is reset to show
        // 1.
        if (width < 0.001)
        {
            width = 1;
            App.ShowMsg("贴图自身宽度不能小于1毫米！");
            View()._txtWidth._input.text = 1 + string.Empty;
        }
        if (height < 0.001)
        {
            height = 1;
            App.ShowMsg("贴图自身高度不能小于1毫米！");
            View()._txtHeight._input.text = 1 + string.Empty;
        }
        if (thickness < 0.001)
        {
            thickness = 1;
            App.ShowMsg("贴图自身厚度不能小于1毫米！");
            View()._txtHoudu._input.text = 1 + string.Empty;
        }
        // Example: a width of 1000 gives scale.x 0.5, and Update shows 0.5 * 2000 = 1000 again.
        Vector3 scale = new Vector3(width / 2000, height / 2000, thickness / 2000);
        CustomTextureBean.SetScale(scale);
    }
    public void Update(CustomTextureBean bean)
    {
        CustomTextureBean = bean;
        View()._txtWidth._input.text = CustomTextureBean.Scale.x * 2000 + string.Empty;
        View()._txtHeight._input.text = CustomTextureBean.Scale.y * 2000 + string.Empty;
        View()._txtHoudu._input.text = CustomTextureBean.Scale.z * 2000 + string.Empty;
        View()._txtLidiHeight._input.text = CustomTextureBean.Position.y * 1000 + string.Empty;
    }
}
