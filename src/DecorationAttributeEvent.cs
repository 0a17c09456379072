/*
 * Event payloads for changing a decoration. The Type enum value is passed to the BaseEvent
 * constructor as the event kind. Each constructor overload stores the DecorationBean plus at most
 * one extra value: height, angle, scale or CloneInfo. Fields not set by the chosen overload keep
 * their defaults, so a listener should read only the property that matches the overload used for
 * that kind.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
//物体属性相关事件
public class DecorationAttributeEvent : BaseEvent
{
	public enum Type
	{
		SetHeight,
		Delete,
		Rotate,
		Clone,
		Scale,
		ShowCloneDirec 
	}
	private DecorationBean decorationBean;
	private float height;
	private Vector3 angle;
	private int scale;
	private CloneInfo cloneInfo;
	/// <summary>
	/// Used without a payload; height, angle, scale and cloneInfo stay at 0, Vector3.zero and a
	/// default CloneInfo.
	/// </summary>
	public DecorationAttributeEvent(Enum type,DecorationBean decorationBean) : base(type)
	{
		this.decorationBean = decorationBean;
	}

	public DecorationAttributeEvent(Enum type, DecorationBean decorationBean,float height) : base(type)
	{
		this.decorationBean = decorationBean;
		this.height = height;
	}
	
	public DecorationAttributeEvent(Enum type, DecorationBean decorationBean, Vector3 angle) : base(type)
	{
		this.decorationBean = decorationBean;
		this.angle = angle;
	}

	public DecorationAttributeEvent(Enum type, DecorationBean decorationBean, int scale):base(type)
	{
		this.decorationBean = decorationBean;
		this.scale = scale;
	}

	public DecorationAttributeEvent(Enum type, DecorationBean decorationBean, CloneInfo cloneInfo) : base(type)
	{
		this.decorationBean = decorationBean;
		this.cloneInfo = cloneInfo;
	}

	public DecorationBean DecorationBean
	{
		get
		{
			return decorationBean;
		}
		set
		{
			decorationBean = value;
		}
	}

	public float Hegiht
	{
		get
		{
			return height;
		}
		set
		{
			height = value;
		}
	}

	public Vector3 Angle
	{
		get
		{
			return angle;
		}
		set
		{
			angle = value;
		}
	}

	public CloneInfo CloneInfo
	{
		get
		{
			return cloneInfo;
		}
		set
		{
			cloneInfo = value;
		}
	}

	public int Scale
	{
		get
		{
			return scale;
		}
		set
		{
			scale = value;
		}
	}
}

/// <summary>
/// Value type holding a float Jianju and an int Num, passed in through the CloneInfo overload;
/// being a struct, it is copied into the event.
/// </summary>
public struct CloneInfo
{
	private float jianju;
	private int num;
	public CloneInfo(float jianju,int num)
	{
		this.jianju = jianju;
		this.num = num;
	}

	public float Jianju
	{
		get
		{
			return jianju;
		}
		set
		{
			jianju = value;
		}
	}

	public int Num
	{
		get
		{
			return num;
		}
		set
		{
			num = value;
		}
	}
}
