/*
 * Registers the canvas wiring: views to their mediators, and the CreateCanvas, line Create and
 * Daduan events to the commands that handle them. Other line events such as Remove, Update and
 * Select are heard by mediators instead.
 */
using SunHouse.Event;

public class CanvasConfig : BaseConfig
{
	public override void Configure()
	{
		base.Configure();
		this.mediatorMap.Map<CanvasView>().ToMediator<CanvasMediator>();
		this.mediatorMap.Map<CanvasLineView>().ToMediator<CanvasLineMediator>();
		this.eventCommandMap.Map<CreateCanvasEvent>(CreateCanvasEvent.Type.CreateCanvas).ToCommand<CreateCanvasCommand>();
		this.eventCommandMap.Map<CanvasLineEvent>(CanvasLineEvent.Type.Create).ToCommand<CreateCanvasLineCommand>();
		this.eventCommandMap.Map<CanvasLineEvent>(CanvasLineEvent.Type.Daduan).ToCommand<DaduanLineCommand>();
	}
}
