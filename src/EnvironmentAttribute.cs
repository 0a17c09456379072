/*
 * Applies user adjustments to the scene environment. Update stores the current EnvironmentBean and
 * shows its scale. The change button reads offsets, a rotation and a scale, checks their ranges,
 * adds them to the stored values and hands a rebuilt EnvironmentBean to ChangeEnvironment.
 */
using Assets.Scripts.App.Core;
using Design;
using FairyGUI;
using SunHouse.Bean;
using UnityEngine;

public class EnvironmentAttribute
{

    private AttributeView _parent;
    public EnvironmentBean EnvironmentBean;

    public EnvironmentAttribute(AttributeView parent)
    {
        _parent = parent;

        // Fields start empty; OnChange treats the offsets and rotation as increments, not absolute
        // values.
        View()._offsetX._input.text = string.Empty;
        View()._offsetY._input.text = string.Empty;
        View()._rotation._input.text = string.Empty;
        View()._scale._input.text = string.Empty;

        View()._btnChange.onClick.Add(OnChange);
    }

    UIEnvironmentAttributeView View()
    {
        return _parent.View()._environment;
    }

    private void OnChange(EventContext context)
    {
        // Divided by 1000 before the range check, so 5000 becomes 5 and passes, while 40000
        // becomes 40 and is rejected.
        float offsetX = UnitConversion.convertFloat(View()._offsetX._input.text) / 1000;
        float offsetY = UnitConversion.convertFloat(View()._offsetY._input.text) / 1000;
        int rotation = UnitConversion.convertInt(View()._rotation._input.text);
        float scale = UnitConversion.convertFloat(View()._scale._input.text);

        // Out-of-range values show a message and are not applied.
        if (offsetX < -30f || offsetX > 30 || offsetY < -30 || offsetY > 30)
        {
            App.ShowMsg("偏移值不能太大，否则超出屏幕范围(-30m到30m)");
            return;
        }
        // A scale of 0 skips the range check and, further down, keeps the current scale.
        if (scale != 0)
            if (scale < 0.1f || scale > 10)
            {
                App.ShowMsg("缩放值要在0.1到10之间");
                return;
            }
        // The environment whose ID is SmallScene moves opposite to the entered offset; others move
        // with it.
        if (EnvironmentBean.ID == "SmallScene")
        {
            EnvironmentBean.Offset.x -= offsetX;
            EnvironmentBean.Offset.z -= offsetY;
        }
        else
        {
            EnvironmentBean.Offset.x += offsetX;
            EnvironmentBean.Offset.z += offsetY;
        }
        if (scale == 0) scale = EnvironmentBean.Scale;
        EnvironmentBean.Scale = scale;
        // Adds to the current Y angle, so entering 90 twice turns the environment by 180.
        EnvironmentBean.Rotation.y += rotation;
        // A fresh object is built from the edited values and kept, so the next change starts from
        // it.
        EnvironmentBean = new EnvironmentBean(EnvironmentBean.ID, EnvironmentBean.Offset, EnvironmentBean.Scale, EnvironmentBean.Rotation);
        SunHouseBean.Cur().ChangeEnvironment(EnvironmentBean);
    }

    public void Update(EnvironmentBean environmentBean)
    {
        this.EnvironmentBean = environmentBean;
        View()._scale._input.text = environmentBean.Scale + string.Empty;
    }
}
