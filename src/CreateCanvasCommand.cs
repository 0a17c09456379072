/*
 * Builds the canvas view object and switches the scene to its 2D camera. One frame later it
 * dispatches a Create event for every line already in the event's CanvasBean. Each Create event
 * goes through CreateCanvasLineCommand, whose AddLine2Root event CanvasMediator passes to the
 * view.
 */
using System.Collections.Generic;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Scene;
using SunHouse.Bean;
using SunHouse.Event;
using UnityEngine;

public class CreateCanvasCommand : BaseCommand
{
	[Inject]
	public CreateCanvasEvent CreateCanvasEvent;

	public override void Execute()
	{
		base.Execute();
		GameObject canvasObject = new GameObject("画布");
		canvasObject.AddComponent<CanvasView>();
		SingletonBehaviour<DesignScene>.instance.Activity2DCamera(true);
		App.Schedule.ScheduleByFrameOnce(1, delegate
		{
			List<CanvasLineBean> canvasLineBeans = this.CreateCanvasEvent.CanvasBean.CanvasLineBeans;
			canvasLineBeans.ForEach(delegate (CanvasLineBean line)
			{
				this.dispatcher.Dispatch(new CanvasLineEvent(CanvasLineEvent.Type.Create, line));
			});
		});
	}
}
