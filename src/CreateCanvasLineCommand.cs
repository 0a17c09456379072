/*
 * Builds the view object for one created line. It draws the view from the bean, then dispatches
 * AddLine2Root so CanvasMediator attaches it to the canvas.
 */
using UnityEngine;

public class CreateCanvasLineCommand : BaseCommand
{
	[Inject]
	public CanvasLineEvent CanvasLineEvent;

	public override void Execute()
	{
		base.Execute();
		GameObject lineObject = new GameObject("线段");
		CanvasLineView canvasLineView = lineObject.AddComponent<CanvasLineView>();
		canvasLineView.CanvasLineBean = this.CanvasLineEvent.CanvasLineBean;
		canvasLineView.UpdateModel();
		this.dispatcher.Dispatch(new AddLine2RootEvent(AddLine2RootEvent.Type.AddLine2Root, lineObject));
	}
}
