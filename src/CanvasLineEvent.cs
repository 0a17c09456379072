/*
 * Event about a single canvas line. DaduanCount is set only by the second constructor, which is
 * used for splitting.
 */
using System;

public class CanvasLineEvent : BaseEvent
{
	public CanvasLineBean CanvasLineBean;
	public int DaduanCount;

	public enum Type
	{
		Create,
		Remove,
		Update,
		Select,
		Daduan
	}

	public CanvasLineEvent(Enum type, CanvasLineBean canvasLineBean) : base(type)
	{
		this.CanvasLineBean = canvasLineBean;
	}

	public CanvasLineEvent(Enum type, CanvasLineBean canvasLineBean, int daduanCount) : base(type)
	{
		this.CanvasLineBean = canvasLineBean;
		this.DaduanCount = daduanCount;
	}
}
