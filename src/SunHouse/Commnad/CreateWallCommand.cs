/*
 * Creates a wall in the scene: a new GameObject gets a WallView holding the injected event's
 * WallBean and builds its model with UpdateModel. It is then attached to the root through an
 * AddObject2RootEvent of type Wall.
 */
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Commnad
{
    public class CreateWallCommand : BaseCommand
    {
        [Inject]
        public WallEvent wallEvent;


        public override void Execute()
        {
            base.Execute();
            CreateWallView();
        }

        private void CreateWallView()
        {
            WallBean wallBean = wallEvent.WallBean;
            GameObject obj = new GameObject("墙");
            WallView wallView = obj.AddComponent<WallView>();
            wallView.wallBean = wallBean;
            wallView.UpdateModel();
            dispatcher.Dispatch(new AddObject2RootEvent(AddObject2RootEvent.Type.Wall, obj));
        }
    }
}
