/*
 * Edits a selected text dimension. The content input writes into the bean and dispatches Update on
 * each change, and delete removes the dimension from the current house and clears selection. The
 * edit button forwards the bean and the _OpCtr index to the parent's dispatcher. Update or the
 * Bean setter must supply the bean before any handler fires.
 */
using Assets.Scripts.App.Core;
using Design;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;

public class TextDimensionAttribute
{
    private AttributeView _parent;
    private TextDimensionBean bean;

    public TextDimensionAttribute(AttributeView parent)
    {
        _parent = parent;
        View()._btnUpdatePos.onClick.Add(OnUpdatePos);
        View()._btnDelete.onClick.Add(OnDeleteTextDimension);
        View()._btnEditText.onClick.Add(OnEditText);
        View()._contentInput.onChanged.Add(OnContentChange);
    }

    public TextDimensionBean Bean
    {
        get
        {
            return bean;
        }

        set
        {
            bean = value;
        }
    }

    public AttributeView Parent
    {
        get
        {
            return _parent;
        }

        set
        {
            _parent = value;
        }
    }

    public UITextDimensionAttributeView View()
    {
        return _parent.View()._textDimension;
    }


    private void OnContentChange()
    {

        // Runs on each change of the input, so partial text is written into the bean and sent as
        // it is typed.
        string content = View()._contentInput.text;
        bean.Text = content;
        App.Dispatch(new TextDimensionEvent(TextDimensionEvent.Type.Update, bean));
    }

    private void OnEditText()
    {
        int type = View()._OpCtr.selectedIndex;
        _parent.dispatcher.Dispatch(new TextDimensionAttributeEvent(TextDimensionAttributeEvent.Type.EditText, bean, type));
    }
    /// <summary>
    /// Sends the UpdateTextPos event with the _OpCtr index, for the label to be repositioned.
    /// </summary>
    private void OnUpdatePos()
    {
        int type = View()._OpCtr.selectedIndex;
        _parent.dispatcher.Dispatch(new TextDimensionAttributeEvent(TextDimensionAttributeEvent.Type.UpdateTextPos, bean, type));
    }

    private void OnDeleteTextDimension()
    {
        SunHouseBean.Cur().DelTextDimension(bean);
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));

    }

    public void Update(TextDimensionBean bean)
    {
        this.bean = bean;
    }
}
