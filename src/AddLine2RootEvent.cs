/*
 * Event that carries a newly built line GameObject to CanvasMediator, which attaches it to the
 * canvas view.
 */
using System;
using UnityEngine;

public class AddLine2RootEvent : BaseEvent
{
	public GameObject LineObj;

	public enum Type
	{
		AddLine2Root
	}

	public AddLine2RootEvent(Enum type, GameObject obj) : base(type)
	{
		this.LineObj = obj;
	}
}
