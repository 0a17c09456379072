/*
 * Creates a plane object from the injected CreatePlaneEvent's SunHousePlaneBean by attaching a
 * SunHousePlaneView and dispatching the object in an AddPlane2Root event.
 */
using Assets.Scripts.App.Core;
using SunHouse;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Commnad
{
    public class CreatePlaneCommand : BaseCommand
    {
        [Inject]
        public CreatePlaneEvent CreatePlaneEvent;

        public CreatePlaneCommand()
        {
        }


        public override void Execute()
        {
            base.Execute();
            SunHousePlaneBean planeBean = CreatePlaneEvent.SunHousePlaneBean;
            GameObject plane = new GameObject("plane");
            SunHousePlaneView view = plane.AddComponent<SunHousePlaneView>();
            view.SunHousePlaneBean = CreatePlaneEvent.SunHousePlaneBean;
            // Unlike the other create commands, dispatch comes before UpdateModel, so
            // AddPlane2RootEvent handlers receive the object before UpdateModel has run.
            dispatcher.Dispatch(new AddPlane2RootEvent(AddPlane2RootEvent.Type.AddPlane2Root, plane));
            view.UpdateModel();
        }
    }
}
