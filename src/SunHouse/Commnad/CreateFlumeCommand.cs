/*
 * Builds a GameObject for the FlumeBean in the injected FlumeEvent: CreateFlumeView attaches a
 * FlumeView, sets its flumeBean field and updates the model. The object is then dispatched as a
 * Flume AddObject2RootEvent.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Commnad
{
    public class CreateFlumeCommand : BaseCommand
    {
        [Inject]
        public FlumeEvent FlumeEvent;

        public CreateFlumeCommand()
        {
        }

        public override void Execute()
        {
            base.Execute();
            CreateFlumeView();
        }

        private void CreateFlumeView()
        {
            FlumeBean bean = FlumeEvent.FlumeBean;
            GameObject flume = new GameObject("水槽");
            FlumeView flumeView = flume.AddComponent<FlumeView>();
            flumeView.flumeBean = bean;
            flumeView.UpdateModel();
            dispatcher.Dispatch(new AddObject2RootEvent(AddObject2RootEvent.Type.Flume, flume));
        }
    }
}
