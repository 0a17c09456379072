/*
 * Event that carries an EnvironmentBean under the single ChangeEnv kind; the bean is stored as
 * given and exposed through a settable property.
 */
using SunHouse.Bean;
using System;

/// <summary>
/// 环境属性变化事件
/// </summary>
public class EnvironmentAttributeEvent : BaseEvent
{
	public enum Type
	{
		ChangeEnv
	}

	private EnvironmentBean environmentBean;

	public EnvironmentAttributeEvent(Enum type, EnvironmentBean environmentBean) : base(type)
	{
		this.environmentBean = environmentBean;
	}

	public EnvironmentBean EnvironmentBean
	{
		get
		{
			return environmentBean;
		}

		set
		{
			environmentBean = value;
		}
	}
}
