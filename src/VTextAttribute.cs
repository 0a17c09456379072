/*
 * Controller for the text attribute panel. It wires FairyGUI controls to a VTextBean: text, font
 * combo, size, thickness and rotation sliders with their number fields, delete, and a virtual list
 * of fonts. Each handler writes the bean and then dispatches a VTextAttributeEvent through the
 * parent's dispatcher. Update swaps in a bean and ResetAttribute copies its values back into the
 * controls. Size and thickness appear as integers at 100 times the bean value, and angle appears
 * unscaled. The handlers read vtextBean, so Update must run before the controls are used.
 */
using Assets.Scripts.App.Core;
using Design;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using UnityEngine;

public class VTextAttribute
{
    AttributeView _parent;
    public VTextBean vtextBean; //vtext类
    private int changemode;

    public VTextAttribute(AttributeView parent)
    {
        _parent = parent;

        GList list = View()._colorpanel._colorList;
        // In virtual mode only visible cells exist, and ItemRenderer is called again whenever a
        // recycled cell shows a new index.
        list.SetVirtual();
        list.itemRenderer = ItemRenderer;
        // The font count is read once here, so the list length stays at the count the font list
        // had at construction.
        list.numItems = App.Data.MatData.FontList.Count;
        View()._attribute._textInput._input.inputTextField.onChanged.Add(OnSetText);
        View()._attribute._btnDelete.onClick.Add(OnDelete);
        View()._attribute._fontStyleComb.onChanged.Add(() =>
        {
            vtextBean.FontIndex = View()._attribute._fontStyleComb.selectedIndex;
            _parent.dispatcher.Dispatch(new VTextAttributeEvent(VTextAttributeEvent.Type.SetFont, vtextBean));
        });
        View()._attribute._vtextSize._slider.onChanged.Add(OnSetSize);
        View()._attribute._vtextThick._slider.onChanged.Add(OnSetThick);
        View()._attribute._vtextRotate._slider.onChanged.Add(OnRotate);

        //输入数字调整高度
        View()._attribute._vtextSize._sliderCurrentValue.inputTextField.onChanged.Add(() =>
        {
            // Typed size: the bean gets the value divided by 100, capped at 300, e.g. 150 gives
            // Size 1.5 and 450 gives Size 3.0 with the field rewritten to 300.
            int value = View()._attribute._vtextSize._sliderCurrentValue.text.convertInt();
            View()._attribute._vtextSize._slider.value = value;
            if (value > 300) value = 300;
            vtextBean.Size = value / 100.0f;
            View()._attribute._vtextSize._sliderCurrentValue.text = value.ToString();
            _parent.dispatcher.Dispatch(new VTextAttributeEvent(VTextAttributeEvent.Type.SetSize, vtextBean));
        });

        //输入数字调整厚度
        View()._attribute._vtextThick._sliderCurrentValue.inputTextField.onChanged.Add(() =>
        {
            // Typed thickness is kept between 0 and 300 before scaling, e.g. -20 gives Depth 0 and
            // 250 gives Depth 2.5.
            int value = View()._attribute._vtextThick._sliderCurrentValue.text.convertInt();
            View()._attribute._vtextThick._slider.value = value;
            if (value > 300) value = 300;
            if (value < 0) value = 0;
            vtextBean.Depth = value / 100.0f;
            View()._attribute._vtextThick._sliderCurrentValue.text = value.ToString();
            _parent.dispatcher.Dispatch(new VTextAttributeEvent(VTextAttributeEvent.Type.SetThick, vtextBean));
        });

        View()._attribute._vtextRotate._sliderCurrentValue.inputTextField.onChanged.Add(() =>
        {
            // Typed rotation is kept between 0 and 360 and stored unscaled in Angle.
            int value = View()._attribute._vtextRotate._sliderCurrentValue.text.convertInt();
            if (value > 360) value = 360;
            if (value < 0) value = 0;
            View()._attribute._vtextRotate._sliderCurrentValue.text = value.ToString();
            View()._attribute._vtextRotate._slider.value = value;

            vtextBean.Angle = value;
            _parent.dispatcher.Dispatch(new VTextAttributeEvent(VTextAttributeEvent.Type.Rotate, vtextBean));
        });
    }

    UIVTextAttributeView View()
    {
        return _parent.View()._vtext;
    }

    void OnSetText()
    {
        string text = View()._attribute._textInput._input.text;
        vtextBean.Text = text;
        _parent.dispatcher.Dispatch(new VTextAttributeEvent(VTextAttributeEvent.Type.SetText, vtextBean));
    }

    //刷新数据
    public void ResetAttribute()
    {
        // Inverse of the handlers: bean values are scaled by 100 and truncated, e.g. Depth 0.257
        // shows as 25.
        View()._attribute._textInput._input.text = vtextBean.Text;
        View()._attribute._fontStyleComb.selectedIndex = vtextBean.FontIndex;
        View()._attribute._vtextThick._sliderCurrentValue.text = ((int)(vtextBean.Depth * 100)).ToString();
        View()._attribute._vtextThick._slider.value = (int)(vtextBean.Depth * 100);
        View()._attribute._vtextSize._sliderCurrentValue.text = ((int)(vtextBean.Size * 100)).ToString();
        View()._attribute._vtextSize._slider.value = (int)(vtextBean.Size * 100);
        View()._attribute._vtextRotate._sliderCurrentValue.text = ((int)vtextBean.Angle).ToString();
        View()._attribute._vtextRotate._slider.value = (int)vtextBean.Angle;
    }

    private void OnRotate(EventContext context)
    {
        // The slider's value is truncated to an int before it is shown and stored.
        int value = (int)View()._attribute._vtextRotate._slider.value;
        View()._attribute._vtextRotate._sliderCurrentValue.text = value.ToString();
        vtextBean.Angle = value;
        _parent.dispatcher.Dispatch(new VTextAttributeEvent(VTextAttributeEvent.Type.Rotate, vtextBean));
    }

    private void OnSetThick(EventContext context)
    {
        int value = (int)View()._attribute._vtextThick._slider.value;
        View()._attribute._vtextThick._sliderCurrentValue.text = value.ToString();
        vtextBean.Depth = value / 100.0f;
        _parent.dispatcher.Dispatch(new VTextAttributeEvent(VTextAttributeEvent.Type.SetThick, vtextBean));
    }

    private void OnSetSize(EventContext evt)
    {
        int value = (int)View()._attribute._vtextSize._slider.value;
        View()._attribute._vtextSize._sliderCurrentValue.text = value.ToString();
        // Same scale as the typed field, e.g. slider 120 gives Size 1.2.
        vtextBean.Size = value / 100.0f;
        _parent.dispatcher.Dispatch(new VTextAttributeEvent(VTextAttributeEvent.Type.SetSize, vtextBean));
    }

    public void Update(VTextBean bean)
    {
        // The bean must be set before ResetAttribute, which reads it.
        this.vtextBean = bean;
        ResetAttribute();
    }

    void OnDelete()
    {
        _parent.dispatcher.Dispatch(new VTextAttributeEvent(VTextAttributeEvent.Type.Delete, vtextBean));
    }

    void ItemRenderer(int index, GObject item)
    {
        // The cast assumes the list's item resource is a UITextureItem.
        UITextureItem cell = (UITextureItem)item;
        IMatBean bean = App.Data.MatData.FontList[index];

        cell._txtName.text = bean.Name;
        // The thumbnail loads asynchronously, so it is applied only while the recycled cell still
        // shows this url.
        string url = bean.GetMinUrl();
        // The url is stored on the cell as a tag that the load callback compares against.
        cell.data = url;
        ResouceUtil.Instance().LoadTextureByUrl(url, PathManager.MatMinPath(), (Texture2D texture) =>
        {
            if (Equals(cell.data, url)) cell._img.texture = new NTexture(texture);
        });

        // onClick.Set replaces any earlier handler, so recycled cells do not pile up handlers; the
        // handler reads vtextBean when clicked.
        cell._btnFace.onClick.Set(() =>
        {
            // Face and edge both take the font bean's full Url, while the thumbnail uses
            // GetMinUrl.
            vtextBean.FaceUrl = bean.Url;
            App.Dispatch(new VTextEvent(VTextEvent.Type.UpdateMaterial, vtextBean));
        });

        cell._btnEdge.onClick.Set(() =>
        {
            vtextBean.EdgeUrl = bean.Url;
            App.Dispatch(new VTextEvent(VTextEvent.Type.UpdateMaterial, vtextBean));
        });
    }
}
