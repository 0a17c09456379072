/*
 * Event carrying a FlumeBean under a Remove, Flip or UpdateXC kind; no other payload is stored.
 */
using SunHouse.Bean;
using System;

public class FlumeAttributeEvent : BaseEvent
{
	public enum Type
	{
		Remove,
		Flip,
		UpdateXC
	}

	private FlumeBean flumeBean;

	public FlumeAttributeEvent(Enum type, FlumeBean flumeBean) : base(type)
	{
		this.flumeBean = flumeBean;
	}

	public FlumeBean FlumeBean
	{
		get
		{
			return flumeBean;
		}
		set
		{
			flumeBean = value;
		}
	}
}
