/*
 * Command that turns the StairsBean carried by the injected StairsEvent into a scene object: it
 * creates a GameObject, attaches a StairsView bound to that bean, builds the model, and dispatches
 * AddObject2RootEvent so the object is attached under the scene root.
 */
using SunHouse.Bean;
using SunHouse.Event;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class CreateStairsCommand : BaseCommand
{
    [Inject] public StairsEvent strEvent;
    
    public CreateStairsCommand()
    {
       
    }
    public override void Execute()
    {

        base.Execute();
 
        CreateStairsView();
    }
    void CreateStairsView()
    {
        StairsBean bean = strEvent.StairsBean;
        GameObject go = new GameObject("楼梯");
        StairsView view = go.AddComponent<StairsView>();
        view.stairsBean = bean;
        // The model is built before the add event goes out, so listeners receive an object that
        // already has its geometry.
        view.UpdateModel();
        dispatcher.Dispatch(new AddObject2RootEvent(AddObject2RootEvent.Type.Stairs, go));
    }
}
