/*
 * Edits a length dimension on the dimension page. Update stores the LengthDimensionBean and fills
 * the length text and offset distance fields. Most controls change the stored object and dispatch
 * an Update, SetFontSize or SetColorIndex event. Length text, offset distance and offset direction
 * instead send the new value inside the event without changing the object. Font size and offset
 * rotation each have a slider and a paired text field that keep each other in step.
 */
using DG.Tweening;
using FairyGUI;
using SunHouse.Bean;
using UnityEngine;
using Assets.Scripts.App.Core;
using SunHouse.Event;
using Design;
using System;

public class LengthDimensionAttribute
{
    private AttributeView _parent;
    private LengthDimensionBean bean;

    public LengthDimensionAttribute(AttributeView parent)
    {
        _parent = parent;

        View()._offsetDistanceInput._input.inputTextField.onChanged.Add(OnChangeOffsetDis);
        View()._btnDelete.onClick.Add(OnDeleteDimension);
        View()._lengthTextInput._input.inputTextField.onChanged.Add(OnChangeLengthText);
        View()._btnChangeOffsetDirec.onClick.Add(OnChangeOffsetIndex);
        // Only digits can be typed, so neither field accepts a minus sign or a decimal point.
        View()._lengthTextInput._input.inputTextField.restrict = "[0-9]";
        View()._offsetDistanceInput._input.inputTextField.restrict = "[0-9]";
        View()._btnResetLengthTextDirec.onClick.Add(OnResetLengthText);
        View()._btnFlip.onClick.Add(OnFlipText);
        View()._btnTurnRound.onClick.Add(OnTurnRoundText);
        View()._fontSizeSlider._slider.onChanged.Add(OnSetFontSize);
        View()._offsetRotation._slider.onChanged.Add(OnSetOffsetRotation);
        View()._fontColorComb.onChanged.Add(OnSetFontColorIndex);

        // Typing a size moves the slider and updates the object; no range is enforced here.
        View()._fontSizeSlider._sliderCurrentValue.onChanged.Add(() =>
        {
            int fontSize = UnitConversion.convertInt(View()._fontSizeSlider._sliderCurrentValue.text);
            View()._fontSizeSlider._slider.value = fontSize;
            bean.FontSize = fontSize;
            _parent.dispatcher.Dispatch(new LengthDimensionAttributeEvent(LengthDimensionAttributeEvent.Type.SetFontSize, bean));
        });

        View()._offsetRotation._sliderCurrentValue.onChanged.Add(() =>
        {
            int rotation = UnitConversion.convertInt(View()._offsetRotation._sliderCurrentValue.text);
            View()._offsetRotation._slider.value = rotation;
            bean.OffsetRotaion = rotation;
            _parent.dispatcher.Dispatch(new LengthDimensionAttributeEvent(LengthDimensionAttributeEvent.Type.Update, bean));
        });
    }

    public LengthDimensionBean Bean { get => bean; set => bean = value; }
    public AttributeView Parent { get => _parent; set => _parent = value; }

    public UIDimensionAttributeView View()
    {
        return _parent.View()._dimension;
    }

    private void OnSetLookAtCamera()
    {
    }

    private void OnFlipText()
    {
        // Multiplying by -1 flips the sign: 1 becomes -1 and the next click restores 1.
        bean.IsFlip *= -1;
        this._parent.dispatcher.Dispatch(new LengthDimensionAttributeEvent(LengthDimensionAttributeEvent.Type.Update, bean));
    }

    private void OnTurnRoundText()
    {
        bean.IsTurnRound *= -1;
        this._parent.dispatcher.Dispatch(new LengthDimensionAttributeEvent(LengthDimensionAttributeEvent.Type.Update, bean));
    }

    private void OnResetLengthText()
    {
        // The distance between the two end points times 1000, truncated: 2.3456 gives 2345. The
        // field and the event both get this text.
        string lengthText = ((int)((Vector3.Distance(bean.Start.Point, bean.End.Point) * 1000))).ToString();
        View()._lengthTextInput._input.inputTextField.text = lengthText;
        _parent.dispatcher.Dispatch(new LengthDimensionAttributeEvent(LengthDimensionAttributeEvent.Type.UpdatelenthText, bean, lengthText));
    }

    private void OnChangeOffsetIndex()
    {
        // Only the next index is sent; the object's OffsetIndex is not changed here.
        int index = bean.OffsetIndex + 1;
        _parent.dispatcher.Dispatch(new LengthDimensionAttributeEvent(LengthDimensionAttributeEvent.Type.UpdateOffsetIndex, bean, index));
    }

    private void OnChangeLengthText()
    {
        string lengthText = View()._lengthTextInput._input.text;
        _parent.dispatcher.Dispatch(new LengthDimensionAttributeEvent(LengthDimensionAttributeEvent.Type.UpdatelenthText, bean, lengthText));
    }

    private void OnDeleteDimension()
    {

        // Removes the dimension from the current house data and then clears the selection.
        SunHouseBean.Cur().DelDimension(bean);
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
    }

    private void OnChangeOffsetDis()
    {
        // The typed number is divided by 1000, so 300 becomes 0.3; Update reverses this.
        float offest = UnitConversion.convertFloat(View()._offsetDistanceInput._input.inputTextField.text) / 1000;
        _parent.dispatcher.Dispatch(new LengthDimensionAttributeEvent(LengthDimensionAttributeEvent.Type.UpdateOffsetDis, bean, offest));
    }

    private void OnSetFontSize()
    {
        int fontSize = (int)View()._fontSizeSlider._slider.value;
        View()._fontSizeSlider._sliderCurrentValue.text = fontSize.ToString();
        bean.FontSize = fontSize;
        _parent.dispatcher.Dispatch(new LengthDimensionAttributeEvent(LengthDimensionAttributeEvent.Type.SetFontSize, bean));
    }

    private void OnSetOffsetRotation()
    {
        int rotation = (int)View()._offsetRotation._slider.value;
        View()._offsetRotation._sliderCurrentValue.text = rotation.ToString();
        bean.OffsetRotaion = rotation;
        _parent.dispatcher.Dispatch(new LengthDimensionAttributeEvent(LengthDimensionAttributeEvent.Type.Update, bean));
    }

    private void OnSetFontColorIndex()
    {
        int index = View()._fontColorComb.selectedIndex;
        bean.ColorIndex = index;
        _parent.dispatcher.Dispatch(new LengthDimensionAttributeEvent(LengthDimensionAttributeEvent.Type.SetColorIndex, bean));
    }

    //刷新长度标注属性视图
    public void Update(LengthDimensionBean updateBean)
    {
        bean = updateBean;
        View()._lengthTextInput._input.text = bean.LengthText;
        // An OffsetDis of 0.3 shows as 300.
        View()._offsetDistanceInput._input.text = (bean.OffsetDis * 1000).ToString();
    }
}
