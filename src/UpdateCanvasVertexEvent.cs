/*
 * Event sent by CanvasVertexBean.UpdatePoint with the vertex that moved.
 */
using System;

public class UpdateCanvasVertexEvent : BaseEvent
{
	public CanvasVertexBean CanvasVertexBean;

	public enum Type
	{
		UpdateCanvasVertex
	}

	public UpdateCanvasVertexEvent(Enum type, CanvasVertexBean canvasVertexBean) : base(type)
	{
		this.CanvasVertexBean = canvasVertexBean;
	}
}
