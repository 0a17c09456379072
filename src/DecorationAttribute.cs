/*
 * Drives the decoration page: rotation and scale sliders with paired number fields, a height
 * field, a delete button and a clone button, all acting on the object stored by Update. Each edit
 * writes the new value onto that object and dispatches a DecorationAttributeEvent through the
 * parent view's dispatcher, naming what changed. ResetAttribute copies the object's scale and Y
 * rotation back into the controls, so the page matches the selection when it is shown.
 */
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using UnityEngine;
using Design;
using System;

public class DecorationAttribute
{
    private AttributeView _parent;
    /// <summary>
    /// Handlers read this without a null check, so Update must run before the page's controls are
    /// used.
    /// </summary>
    public DecorationBean decorationBean;

    //检视面板 拖拽控制
    public DecorationAttribute(AttributeView parent)
    {
        _parent = parent;
        // Hooked to text change rather than a click, so the height is applied on every edit of the
        // field.
        View()._heightInput._input.inputTextField.onChanged.Add(OnSetHeightBtnClick);
        View()._btnDelete.onClick.Add(OnDeleteBtnClick);
        View()._decorationRotate._slider.onChanged.Add(OnRotateSliderDecoDragMove);
        View()._decorationScale._slider.onChanged.Add(OnScaleSliderDecoDragMove);

        View()._btnCloneDeco.onClick.Add(OnShowDirecArrowButtons);
        // Defaults before any clone: spacing 500, divided by 1000 when used, and 5 copies.
        View()._cloneJianjuInput._input.text = "500";
        View()._cloneDecoNumInput._input.text = "5";

        View()._decorationScale._sliderCurrentValue.inputTextField.onChanged.Add(() =>
        {
            // Typed as a percentage: 150 becomes coefficient 1.5. Values over 300 are cut to 300
            // before being stored and written back to the field.
            int scaleNumber = UnitConversion.convertInt(View()._decorationScale._sliderCurrentValue.text);
            View()._decorationScale._slider.value= scaleNumber;
            if (scaleNumber > 300)
            {
                scaleNumber = 300;
            }
            decorationBean.ScaleCoefficient = scaleNumber / 100f;
            View()._decorationScale._sliderCurrentValue.text = scaleNumber.ToString();
            _parent.dispatcher.Dispatch(new DecorationAttributeEvent(DecorationAttributeEvent.Type.Scale, decorationBean));
        });

        View()._decorationRotate._sliderCurrentValue.inputTextField.onChanged.Add(() =>
        {
            int rotateNumber = UnitConversion.convertInt(View()._decorationRotate._sliderCurrentValue.text);
            // The angle is held between 0 and 360 and applied as a rotation around the Y axis
            // only.
            if (rotateNumber > 360)
            {
                rotateNumber = 360;
            }
            if (rotateNumber < 0)
            {
                rotateNumber = 0;
            }
            View()._decorationRotate._sliderCurrentValue.text = rotateNumber.ToString();
            View()._decorationRotate._slider.value = rotateNumber;
            decorationBean.Rotation = Quaternion.Euler(0, rotateNumber, 0);
            _parent.dispatcher.Dispatch(new DecorationAttributeEvent(DecorationAttributeEvent.Type.Rotate, decorationBean));
        });
    }

    UIDecorationAttributeView View()
    {
        return _parent.View()._decoration;
    }

    public void ResetAttribute()
    {
        // A coefficient of 1.25 shows as 125; the int cast truncates, so 1.257 also shows 125.
        View()._decorationScale._sliderCurrentValue.text = ((int)(decorationBean.ScaleCoefficient * 100)).ToString();
        View()._decorationScale._slider.value = (int)(decorationBean.ScaleCoefficient * 100);
        // Only the Y Euler angle is read back, matching the Y-only rotations the handlers write.
        View()._decorationRotate._sliderCurrentValue.text =((int) decorationBean.Rotation.eulerAngles.y).ToString();
        View()._decorationRotate._slider.value = (int)decorationBean.Rotation.eulerAngles.y;
    }

    private void OnShowDirecArrowButtons(EventContext context)
    {
        // Spacing is divided by 1000 (500 becomes 0.5) and the count read as an integer; both
        // travel in the event for the listener to place the copies.
        CloneInfo cloneInfo = new CloneInfo(UnitConversion.convertFloat(View()._cloneJianjuInput._input.text) / 1000, UnitConversion.convertInt(View()._cloneDecoNumInput._input.text));
        _parent.dispatcher.Dispatch(new DecorationAttributeEvent(DecorationAttributeEvent.Type.ShowCloneDirec, decorationBean,cloneInfo));
    }

    private void OnRotateSliderDecoDragMove(EventContext context)
    {
        int rotateNumber = (int)View()._decorationRotate._slider.value;
        View()._decorationRotate._sliderCurrentValue.text = rotateNumber.ToString();
        decorationBean.Rotation = Quaternion.Euler(0,rotateNumber, 0);
        _parent.dispatcher.Dispatch(new DecorationAttributeEvent(DecorationAttributeEvent.Type.Rotate, decorationBean));
    }
    private void OnScaleSliderDecoDragMove(EventContext context)
    {
        int scaleNumber = (int)View()._decorationScale._slider.value;
        View()._decorationScale._sliderCurrentValue.text = scaleNumber.ToString();
        decorationBean.ScaleCoefficient = scaleNumber / 100f;
        _parent.dispatcher.Dispatch(new DecorationAttributeEvent(DecorationAttributeEvent.Type.Scale, decorationBean));
    }

    private void OnSetHeightBtnClick(EventContext evt)
    {
        float height = UnitConversion.convertFloat(View()._heightInput._input.text) / 1000;
        decorationBean.Position = new Vector3(decorationBean.Position.x, height, decorationBean.Position.z);
        _parent.dispatcher.Dispatch(new DecorationAttributeEvent(DecorationAttributeEvent.Type.SetHeight, decorationBean));
    }

    private void OnDeleteBtnClick(EventContext evt)
    {
        // Nothing is removed here; the event carries the object to whatever handles deletion.
        _parent.dispatcher.Dispatch(new DecorationAttributeEvent(DecorationAttributeEvent.Type.Delete, decorationBean));
    }

    //刷新装饰属性视图
    public void Update(DecorationBean decorationBean)
    {
        this.decorationBean = decorationBean;
        ResetAttribute();
    }
}
