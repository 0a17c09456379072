/*
 * Connects one injected TextDimensionView to context events. Handlers aimed at a bean compare it
 * with the view's bean by reference and act only on a match. UnSelectAll and SetVisable apply to
 * every view regardless of bean. The view must be injected before Initialize registers the
 * listeners, because each handler reads it when an event fires.
 */
using SunHouse.Event;
using SunHouse.View;

namespace SunHouse.Mediator
{
    public class TextDimensionMediator : BaseMediator
    {
        private TextDimensionView view;

        [Inject]
        public TextDimensionView View
        {
            get
            {
                return this.view;
            }

            set
            {
                this.view = value;
            }
        }

        public TextDimensionMediator()
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            AddContextListener<TextDimensionEvent>(TextDimensionEvent.Type.UpdateTextPos, OnUpdateTextPos);
            AddContextListener<TextDimensionEvent>(TextDimensionEvent.Type.Delete, OnDelete);
            AddContextListener<TextDimensionEvent>(TextDimensionEvent.Type.EditText, OnEditText);
            AddContextListener<TextDimensionEvent>(TextDimensionEvent.Type.SetVisable, OnSetVisable);
            AddContextListener<SelectEvent>(SelectEvent.Type.UnSelectAll, OnUnSlectAll);
            AddContextListener<SelectEvent>(SelectEvent.Type.SelectTextDimension, OnSelect);
            AddContextListener<TextDimensionEvent>(TextDimensionEvent.Type.Update, OnUpdate);
        }

        private void OnUpdate(TextDimensionEvent obj)
        {
            if(obj.Bean == view.Bean)
            {
                view.UpdateView();
            }
        }

        void OnUnSlectAll(SelectEvent obj)
        {
            view.HighlightView(false);
        }
        void OnSelect(SelectEvent obj)
        {
            // Every view unhighlights first, so selecting one text dimension clears the highlight
            // on all the others and leaves only the matching one lit.
            view.HighlightView(false);
            if (obj.TextDimensionBean == view.Bean)
            {
                view.HighlightView(true);
            }

        }
        /// <summary>
        /// There is no bean check here, so a single SetVisable event shows or hides every text
        /// dimension view at once.
        /// </summary>
        void OnSetVisable(TextDimensionEvent obj)
        {
            UnityEngine.Debug.LogError("visable");
            view.gameObject.SetActive(obj.Visable);
        }
        void OnUpdateTextPos(TextDimensionEvent obj)
        {
            if(obj.Bean == this.view.Bean)
            {
            }
        }

        void OnDelete(TextDimensionEvent obj)
        {
            // Only the view whose bean is the event's bean is disposed.
            if(this.view.Bean== obj.Bean)
            {
                this.view.Dispose();

            }
        }
        public void OnEditText(TextDimensionEvent obj)
        {
            if(obj.Bean == view.Bean)
            {
                // IsEditable is an int flag: only 1 enables editing, and any other value, such as
                // 0 or 2, disables it.
                if(obj.IsEditable==1)
                {
                    view.TextInput.IsEditable = true;
                }
                else
                {
                    view.TextInput.IsEditable = false;
                }
            }
        }
    }

}
