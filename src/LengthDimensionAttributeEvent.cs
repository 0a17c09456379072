/*
 * Event for editing a length dimension. It carries the LengthDimensionBean plus one payload picked
 * by constructor overload: an offset distance, a look-at-camera flag, an offset index or the
 * length text.
 */
using SunHouse.Bean;
using System;

public class LengthDimensionAttributeEvent : BaseEvent
{
    //编辑标注界面中:修改标注展示内容
    public enum Type
	{
		UpdateOffsetDis,
		UpdatelenthText,
		UpdateOffsetIndex,
		Delete,
		Update,
		//设置文本与摄像机平行（可旋转至所有文字内容都能看的角度）
		SetLookAtCamera,
		SetFontSize,
		SetColorIndex
	}
	private float offsetDis;
	private string lengthText;
	private int offsetIndex;
	private LengthDimensionBean bean;
	private bool isLookAtCamera;
	public LengthDimensionAttributeEvent(Enum type,LengthDimensionBean bean,float offsetDis) : base(type)
	{
		this.bean = bean;
		this.offsetDis = offsetDis;
	}

	/// <summary>
	/// Overloads are chosen by argument type: a bool selects this one, an int the offset-index one
	/// and a float the offset-distance one. An int literal meant as a distance therefore picks the
	/// index overload.
	/// </summary>
	public LengthDimensionAttributeEvent(Enum type, LengthDimensionBean bean, bool isLookAt) : base(type)
	{
		this.bean = bean;
		this.isLookAtCamera = isLookAt;
	}

	public LengthDimensionAttributeEvent(Enum type, LengthDimensionBean bean, int offsetIndex) : base(type)
	{
		this.offsetIndex = offsetIndex;
		this.bean = bean;
	}

	public LengthDimensionAttributeEvent(Enum type, LengthDimensionBean bean,string lengthText) : base(type)
	{
		this.bean = bean;
		this.lengthText = lengthText;
	}

	/// <summary>
	/// Kinds such as Delete or Update use this overload; the payload fields keep their defaults of
	/// 0, false and null.
	/// </summary>
	public LengthDimensionAttributeEvent(Enum type, LengthDimensionBean bean) : base(type)
	{
		this.bean = bean;
	}

	public float OffsetDis
	{
		get
		{
			return offsetDis;
		}

		set
		{
			offsetDis = value;
		}
	}

	public string LengthText
	{
		get
		{
			return lengthText;
		}

		set
		{
			lengthText = value;
		}
	}

	public LengthDimensionBean Bean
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

	public int OffsetIndex
	{
		get
		{
			return offsetIndex;
		}

		set
		{
			offsetIndex = value;
		}
	}

	public bool IsLookAtCamera
	{
		get
		{
			return isLookAtCamera;
		}

		set
		{
			isLookAtCamera = value;
		}
	}
}
