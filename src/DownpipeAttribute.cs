/*
 * Connects the downpipe page's delete button and its rotation and offset sliders to the
 * DownpipeBean held in Bean, which Update sets. Each slider handler copies the value to the paired
 * text, stores it on Bean and dispatches an Update event, while delete dispatches Remove and
 * leaves the removal to the listener.
 */
using Design;
using SunHouse.Bean;
using SunHouse.Event;
using DestMath;

public class DownpipeAttribute {
    AttributeView _parent;

    /// <summary>
    /// 获取/设置落水管数据.
    /// </summary>
    /// <value>落水管数据.</value>
    public DownpipeBean Bean { get; set; }
    /// <summary>
    /// Initializes a new instance of the <see cref="DownpipeAttribute"/> class.
    /// </summary>
    /// <param name="parent">属性面板视图.</param>
    public DownpipeAttribute(AttributeView parent) {
        _parent = parent;
        View()._btnDelete.onClick.Add(this.OnDeleteDownpipeBtnClick);
        View()._downpipeRotate._slider.onChanged.Add(OnRotate);
        View()._downpipeOffset._slider.onChanged.Add(OnOffset);
    }
    UIDownpipeAttributeView View() {
        return _parent.View()._downpipe;
    }
    private void OnDeleteDownpipeBtnClick() {
        _parent.dispatcher.Dispatch(new DownpipeAttributeEvent(DownpipeAttributeEvent.Type.Remove, Bean));
    }
    private void OnRotate(FairyGUI.EventContext context) {
        int rotationNumber = (int)View()._downpipeRotate._slider.value;
        View()._downpipeRotate._sliderCurrentValue.text = rotationNumber.ToString();
        // Stored as the whole-number slider value, with no unit change.
        Bean.Angle = rotationNumber;
        _parent.dispatcher.Dispatch(new DownpipeAttributeEvent(DownpipeAttributeEvent.Type.Update, Bean));
    }
    private void OnOffset(FairyGUI.EventContext context) {
        // The slider value is truncated to a whole number, then divided by 1000 for the object:
        // 250 becomes 0.25.
        float offsetNumber = (int)View()._downpipeOffset._slider.value;
        View()._downpipeOffset._sliderCurrentValue.text = offsetNumber.ToString();
        Bean.Offset = offsetNumber / 1000;
        _parent.dispatcher.Dispatch(new DownpipeAttributeEvent(DownpipeAttributeEvent.Type.Update, Bean));
    }
    /// <summary>
    /// 刷新落水管属性界面.
    /// </summary>
    /// <param name="bean">落水管数据.</param>
    public void Update(DownpipeBean bean) {
        // Only stores the object; the slider positions are not set from it.
        this.Bean = bean;
    }
}
