/*
 * Event that asks CreateCanvasCommand to show the given CanvasBean on a new canvas.
 */
using System;

public class CreateCanvasEvent : BaseEvent
{
	public CanvasBean CanvasBean;

	public enum Type
	{
		CreateCanvas
	}

	public CreateCanvasEvent(Enum type, CanvasBean canvasBean) : base(type)
	{
		this.CanvasBean = canvasBean;
	}
}
