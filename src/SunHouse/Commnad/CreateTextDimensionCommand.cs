/*
 * Creates a text dimension in the scene from the injected TextDimensionEvent. A new GameObject
 * gets a TextDimensionView holding the event's bean and is initialised. It is then handed to the
 * root through an AddObject2RootEvent of type TextDimension.
 */
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Commnad
{
    // 创建文字
    public class CreateTextDimensionCommand : BaseCommand
    {
        private TextDimensionEvent evt;

        [Inject]
        public TextDimensionEvent Evt
        {
            get => evt;
            set => evt = value;
        }

        public override void Execute()
        {
            base.Execute();
            CreateTextDimension();
        }

        private void CreateTextDimension()
        {
            GameObject obj = new GameObject("TextDimension");
            TextDimensionView textView = obj.AddComponent<TextDimensionView>();
            // The bean must be assigned before Initialize runs.
            textView.Bean = evt.Bean;
            textView.Initialize();
            dispatcher.Dispatch(new AddObject2RootEvent(
                AddObject2RootEvent.Type.TextDimension,
                obj));
        }
    }
}
