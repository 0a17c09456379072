/*
 * Turns the Bean of an injected LengthDimensionEvent into a dimension object. CreateDimension adds
 * a LengthDimensionView to a GameObject named Dimension, gives it the bean and calls Initialize.
 * Only after that is the object dispatched as a Dimension AddObject2RootEvent.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Commnad
{
    public class CreateDimensionCommand : BaseCommand
    {
        private LengthDimensionEvent evt;

        public CreateDimensionCommand()
        {
        }

        [Inject]
        public LengthDimensionEvent Evt
        {
            get { return evt; }
            set { evt = value; }
        }

        public override void Execute()
        {
            base.Execute();
            CreateDimension();
        }

        private void CreateDimension()
        {
            GameObject dimensionGo = new GameObject("Dimension");
            LengthDimensionView downpipeView = dimensionGo.AddComponent<LengthDimensionView>();
            downpipeView.Bean = evt.Bean;
            downpipeView.Initialize();
            dispatcher.Dispatch(new AddObject2RootEvent(AddObject2RootEvent.Type.Dimension, dimensionGo));
        }
    }
}
