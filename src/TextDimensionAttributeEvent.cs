/*
 * Describes a text dimension edit with its TextDimensionBean and either a visibility flag or an
 * int editability value; each is set only by its own constructor and is otherwise false or 0.
 */
using SunHouse.Bean;
using UnityEngine;

public class TextDimensionAttributeEvent : BaseEvent
{
    public enum Type
    {
        Delete,
        UpdateTextPos,
        EditText,
    }

    private TextDimensionBean bean;
    private bool isVisable;
    /// <summary>
    /// Being an int keeps the two three-argument constructors distinct: passing true reaches the
    /// bool overload and passing 1 reaches the int one.
    /// </summary>
    private int isEditable;

    public TextDimensionAttributeEvent(System.Enum type, TextDimensionBean bean) : base(type)
    {
        this.bean = bean;
    }
    public TextDimensionAttributeEvent(System.Enum type, TextDimensionBean bean,bool isVisable) : base(type)
    {
        this.bean = bean;
        this.isVisable = isVisable;
    }
    
    public TextDimensionAttributeEvent(System.Enum type, TextDimensionBean bean,int isEditable) : base(type)
    {
        this.bean = bean;
        this.isEditable = isEditable;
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

    public bool IsVisable
    {
        get
        {
            return isVisable;
        }
        set
        {
            isVisable = value;
        }
    }

    public int IsEditable
    {
        get
        {
            return isEditable;
        }
        set
        {
            isEditable = value;
        }
    }
}
