/*
 * Mediator that forwards context events to the SunHouseOPView. ActivityOp events switch the view's
 * active op, and ActivityNothing clears it. A custom-texture selection is handed to the active op
 * when that op is an OpCustomTexture.
 */
using strange.extensions.mediation.impl;

public class SunHouseOpMediator : BaseMediator
{
    [Inject]
    public SunHouseOPView SunHouseOPView;
    
    public SunHouseOpMediator()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        AddContextListener<ActivityOpEvent>(ActivityOpEvent.Type.ActivityOp, OnActivityOp);
        AddContextListener<ActivityOpEvent>(ActivityOpEvent.Type.ActivityNothing, OnActivityNothing);
        AddContextListener<CustomTextureEvent>(CustomTextureEvent.Type.Select, OnSelectCustomTexture);
    }

    void OnSelectCustomTexture(CustomTextureEvent obj)
    {
        var current = SunHouseOPView.GetActivitOp();
        // Exact type comparison, so an op of a subclass of OpCustomTexture does not receive the
        // texture.
        if (current != null && current.GetType() == typeof(OpCustomTexture))
        {
            ((OpCustomTexture) current)._needAddCustomTextureBean = obj.CustomTextureBean;
            
        }
    }

    private void OnActivityNothing(ActivityOpEvent obj)
    {
        SunHouseOPView.ActivityNothing();
    }

    private void OnActivityOp(ActivityOpEvent obj)
    {
        var current = SunHouseOPView.ActivityOp(obj.SunHouseOp);
        // The cast relies on ActivityOp returning an OpCreateCustomFlowPath for this op, which
        // then receives the event's polygon and type.
        if (obj.SunHouseOp == SunHouseOp.OpCreateCustomFlowPath)
        {
            var createCustomFlowPath = (OpCreateCustomFlowPath) current;
            createCustomFlowPath.Polygon = obj.Polygon;
            createCustomFlowPath.CustomFlowPathType = obj.CustomFlowPathType;
        }
    }
}
