/*
 * Mediator for one StairsView that listens for ChangeMat, Remove and Flip stair events. Every
 * mediator receives each event, so each handler acts only when the event's bean is the one its
 * view holds. Flip goes through SunHouseBean.Cur().FlipStair, while the other two act directly on
 * the view.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using SunHouse.Event;
using strange.extensions.mediation.impl;

public class StairsMediator : BaseMediator
{
    [Inject]
    public StairsView StairView;
    

    public StairsMediator()
    {
    }

    
    public override void Initialize()
    {
        // Listeners are registered before base.Initialize runs.
        AddContextListener<StairsEvent>(StairsEvent.Type.ChangeMat, OnChangeMat);
        AddContextListener<StairsEvent>(StairsEvent.Type.Remove, OnRemove);
        AddContextListener<StairsEvent>(StairsEvent.Type.Flip, OnFlip);
        base.Initialize();
    }

    private void OnFlip(StairsEvent obj)
    {

        if (obj.StairsBean == StairView.stairsBean)
        {
            SunHouseBean.Cur().FlipStair(obj.StairsBean);
        }
    }

    void OnChangeMat(StairsEvent obj)
    {
        if (obj.StairsBean == StairView.stairsBean)
        {
            StairView.ChangeMat();
        }
    }

    void OnRemove(StairsEvent obj)
    {
        if (obj.StairsBean == StairView.stairsBean)
        {
            // Dispose on the view removes the stairs from the scene; the bean itself is left
            // alone.
            StairView.Dispose();
        }
    }
    
}
