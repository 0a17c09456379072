/*
 * After base initialization, hooks the injected ToolView to context events: each VertexVisible
 * event hands its Visible flag to ToolView.OnVertexVisibleChanged, and ActivityNothing is also
 * subscribed.
 */
using SunHouse.Event;

public class ToolMediator : BaseMediator
{
	[Inject]
	public Assets.Scripts.App.Module.Design.ToolView ToolView;

	public override void Initialize()
	{
		base.Initialize();
		AddContextListener<ActivityOpEvent>(ActivityOpEvent.Type.ActivityNothing,OnActivityNothing );
        AddContextListener<VertexVisibleEvent>(VertexVisibleEvent.Type.VertexVisible,OnVertexVisible );

	}

    private void OnVertexVisible(VertexVisibleEvent obj)
    {
        ToolView.OnVertexVisibleChanged(obj.Visible);
    }

    private void OnActivityNothing(ActivityOpEvent obj)
	{
        
    }
}
