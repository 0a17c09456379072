/*
 * Connects the canvas view to context events: line objects from CreateCanvasLineCommand are
 * attached to it, tip and grid events are passed on to it, and Remove tears the canvas down. On
 * undo and redo it clears the canvas's LastVertex and hides the tip.
 */
using System;
using Assets.Scripts.App.Scene;
using SunHouse.Bean;
using SunHouse.Event;
using UndoMethods;

public class CanvasMediator : BaseMediator
{
	[Inject]
	public CanvasView CanvasView;

	public override void Initialize()
	{
		base.Initialize();
		this.AddContextListener<AddLine2RootEvent>(AddLine2RootEvent.Type.AddLine2Root, new Action<AddLine2RootEvent>(this.OnAddLine), null);
		this.AddContextListener<CanvasEvent>(CanvasEvent.Type.HideTip, new Action<CanvasEvent>(this.OnHideTip), null);
		this.AddContextListener<CanvasEvent>(CanvasEvent.Type.ShowTip, new Action<CanvasEvent>(this.OnShowTip), null);
		this.AddContextListener<CanvasEvent>(CanvasEvent.Type.ShowCustomTip, new Action<CanvasEvent>(this.OnShowCustomTip), null);
		this.AddContextListener<CanvasEvent>(CanvasEvent.Type.Remove, new Action<CanvasEvent>(this.OnRemove), null);
		this.AddContextListener<CanvasEvent>(CanvasEvent.Type.UpdateGrid, new Action<CanvasEvent>(this.OnUpdateGrid), null);
		this.AddContextListener<ShortcutsEvent>(ShortcutsEvent.Type.Undo, new Action<ShortcutsEvent>(this.ClearLastVertex), null);
		this.AddContextListener<ShortcutsEvent>(ShortcutsEvent.Type.Redo, new Action<ShortcutsEvent>(this.ClearLastVertex), null);
	}

	/// <summary>
	/// With LastVertex cleared, GetVertexInTouch goes back to normal snapping, so the next point
	/// does not continue from the vertex last drawn.
	/// </summary>
	private void ClearLastVertex(ShortcutsEvent obj)
	{
		if (SunHouseBean.Cur() != null)
		{
			SunHouseBean.Cur().CanvasBean.LastVertex = null;
			this.Dispatch(new CanvasEvent(CanvasEvent.Type.HideTip));
		}
	}

	private void OnUpdateGrid(CanvasEvent obj)
	{
		this.CanvasView.UpdateGrid(obj.Grid);
	}

	private void OnShowCustomTip(CanvasEvent obj)
	{
		this.CanvasView.ShowCustomTip(obj.TipPoint, obj.ShowPoint, obj.CustomPoints);
	}

	/// <summary>
	/// Turns off the 2D camera and clears the whole undo history before disposing the view.
	/// </summary>
	private void OnRemove(CanvasEvent obj)
	{
		SingletonBehaviour<DesignScene>.instance.Activity2DCamera(false);
		UndoRedoManager.Instance().Clear();
		this.CanvasView.Dispose();
	}

	private void OnHideTip(CanvasEvent obj)
	{
		this.CanvasView.HideTip();
	}

	private void OnShowTip(CanvasEvent obj)
	{
		this.CanvasView.ShowTip(obj.TipPoint, obj.ShowPoint, obj.ShowXLine, obj.ShowZLine);
	}

	private void OnAddLine(AddLine2RootEvent obj)
	{
		this.CanvasView.AddLine(obj.LineObj);
	}
}
