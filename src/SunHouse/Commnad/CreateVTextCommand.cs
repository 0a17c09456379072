/*
 * Creates a VText object: a GameObject gets a VTextView holding the injected event's bean and
 * builds its model with InitModel once the bean is set. An AddObject2RootEvent of type VText then
 * attaches it to the root.
 */
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Commnad
{
    public class CreateVTextCommand : BaseCommand
    {
        private VTextEvent evt;

        [Inject]
        public VTextEvent Evt
        {
            get => evt;
            set => evt = value;
        }

        public override void Execute()
        {
            base.Execute();
            CreateVText();
        }

        private void CreateVText()
        {
            GameObject obj = new GameObject("VText");
            VTextView textView = obj.AddComponent<VTextView>();
            textView.Bean = evt.Bean;
            textView.InitModel();
            dispatcher.Dispatch(new AddObject2RootEvent(
                AddObject2RootEvent.Type.VText,
                obj));
        }
    }
}
