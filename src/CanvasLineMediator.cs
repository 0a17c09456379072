/*
 * Mediator for one line view. Line events are broadcast to every such mediator, so each handler
 * first checks whether the event is about this view's own bean. Vertex moves refresh the line
 * model and the canvas grid. Removal clears the selection flag and disposes the view.
 */
using System;
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using SunHouse.Event;

public class CanvasLineMediator : BaseMediator
{
	[Inject]
	public CanvasLineView CanvasLineView;

	public override void Initialize()
	{
		base.Initialize();
		this.AddContextListener<CanvasLineEvent>(CanvasLineEvent.Type.Remove, new Action<CanvasLineEvent>(this.OnRemove), null);
		this.AddContextListener<CanvasLineEvent>(CanvasLineEvent.Type.Update, new Action<CanvasLineEvent>(this.OnUpdate), null);
		this.AddContextListener<CanvasLineEvent>(CanvasLineEvent.Type.Select, new Action<CanvasLineEvent>(this.OnSelect), null);
		this.AddContextListener<SelectEvent>(SunHouse.Event.SelectEvent.Type.UnSelectAll, new Action<SelectEvent>(this.OnUnselect), null);
		this.AddContextListener<UpdateCanvasVertexEvent>(UpdateCanvasVertexEvent.Type.UpdateCanvasVertex, new Action<UpdateCanvasVertexEvent>(this.OnUpdateVertex), null);
	}

	/// <summary>
	/// UnSelectAll clears both the bean's Select flag and the view's highlight.
	/// </summary>
	private void OnUnselect(SelectEvent obj)
	{
		this.CanvasLineView.CanvasLineBean.Select = false;
		this.CanvasLineView.Select(false);
	}

	private void OnUpdateVertex(UpdateCanvasVertexEvent obj)
	{
		// Lines sharing the moved vertex object, or any vertex at the same point under the ==
		// operator, redraw.
		if (this.CanvasLineView.CanvasLineBean.Contains(obj.CanvasVertexBean))
		{
			this.CanvasLineView.UpdateModel();
			App.Dispatch(new CanvasEvent(CanvasEvent.Type.UpdateGrid, SunHouseBean.Cur().CanvasBean.GetVector3s()));
		}
	}

	private void OnSelect(CanvasLineEvent obj)
	{
		// Every view receives Select, so this also un-highlights all the lines that were not
		// chosen; the bean's Select flag is left unchanged here.
		bool select = obj.CanvasLineBean == this.CanvasLineView.CanvasLineBean;
		this.CanvasLineView.Select(select);
	}

	private void OnUpdate(CanvasLineEvent obj)
	{
		if (obj.CanvasLineBean == this.CanvasLineView.CanvasLineBean)
		{
			this.CanvasLineView.UpdateModel();
		}
	}

	private void OnRemove(CanvasLineEvent obj)
	{
		if (obj.CanvasLineBean == this.CanvasLineView.CanvasLineBean)
		{
			this.CanvasLineView.CanvasLineBean.Select = false;
			this.CanvasLineView.Dispose();
		}
	}
}
