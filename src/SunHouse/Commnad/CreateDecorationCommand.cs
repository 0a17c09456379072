/*
 * Handles an injected DecorationEvent by turning its DecorationBean into a scene object. Execute
 * defers to CreateDecorationView, which names a new GameObject by the bean's ID and attaches a
 * DecorationView holding the bean. It calls CreateModel and then dispatches the object as a
 * Decoration AddObject2RootEvent.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Commnad
{
    class CreateDecorationCommand : BaseCommand
    {
        private DecorationEvent evt;

        public CreateDecorationCommand()
        {
        }

        [Inject]
        public DecorationEvent Evt
        {
            get { return evt; }
            set { evt = value; }
        }

        public override void Execute()
        {
            base.Execute();
            CreateDecorationView();
        }

        private void CreateDecorationView()
        {
            DecorationBean bean = evt.DecorationBean;
            GameObject decorationGo = new GameObject(bean.ID);
            DecorationView decorationView = decorationGo.AddComponent<DecorationView>();
            decorationView.Bean = bean;
            decorationView.CreateModel();
            dispatcher.Dispatch(new AddObject2RootEvent(AddObject2RootEvent.Type.Decoration, decorationGo));
        }
    }
}
