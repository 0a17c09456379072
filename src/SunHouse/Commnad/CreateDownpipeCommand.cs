/*
 * Builds a GameObject for the DownpipeBean carried by the injected DownpipeEvent: a DownpipeView
 * is attached, given the bean and told to UpdateModel. The finished object is then dispatched as a
 * Downpipe AddObject2RootEvent.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Commnad
{
    public class CreateDownpipeCommand : BaseCommand
    {
        [Inject]
        public DownpipeEvent evt;


        public CreateDownpipeCommand()
        {
        }

        public override void Execute()
        {
            base.Execute();
            CreateDownpipeView();
        }


        private void CreateDownpipeView()
        {
            DownpipeBean bean = evt.bean;
            GameObject downpipeGo = new GameObject("落水管");
            DownpipeView downpipeView = downpipeGo.AddComponent<DownpipeView>();
            downpipeView.Bean = bean;
            downpipeView.UpdateModel();
            dispatcher.Dispatch(new AddObject2RootEvent(AddObject2RootEvent.Type.Downpipe, downpipeGo));
        }
    }
}
