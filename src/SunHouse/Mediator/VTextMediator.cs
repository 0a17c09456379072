/*
 * Routes VText events to one injected VTextView. Each per-bean event calls the matching view
 * method only when the event's bean is the view's bean by reference. UnSelectAll and UpdateAll
 * reach every view with no bean check. The view field is read inside each lambda when the event
 * fires, so injection must come before any event.
 */
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Mediator
{
    public class VTextMediator : BaseMediator
    {
        private VTextView view;

        [Inject]
        public VTextView View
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

        public VTextMediator()
        {

        }

        public override void Initialize()
        {
            base.Initialize();

            // The listeners are lambdas, so they are bound here and can't be referred to by name
            // elsewhere in this class.
            AddContextListener<VTextEvent>(VTextEvent.Type.UpdatePos, (obj) =>
             {
                 if (obj.Bean == view.Bean)
                 {
                     view.UpdatePos();
                 }
             });

            AddContextListener<VTextEvent>(VTextEvent.Type.Rotate, (obj) =>
             {
                 if (obj.Bean == view.Bean)
                 {
                     view.Rotate();
                 }
             });

            AddContextListener<VTextEvent>(VTextEvent.Type.UpdateSize, (obj) =>
             {
                 if (obj.Bean == view.Bean)
                 {
                     view.UpdateSize();
                 }
             });

            AddContextListener<VTextEvent>(VTextEvent.Type.UpdateDepth, (obj) =>
             {
                 if (obj.Bean == view.Bean)
                 {
                     view.UpdateDepth();
                 }
             });

            AddContextListener<VTextEvent>(VTextEvent.Type.UpdateMaterial, (obj) =>
             {
                 if (obj.Bean == view.Bean)
                 {
                     view.UpdateMaterial();
                 }
             });

            AddContextListener<VTextEvent>(VTextEvent.Type.UpdateFont, (obj) =>
             {
                 if (obj.Bean == view.Bean)
                 {
                     view.UpdateFont();
                 }
             });

            AddContextListener<VTextEvent>(VTextEvent.Type.UpdateText, (obj) =>
             {
                 if (obj.Bean == view.Bean)
                 {
                     view.UpdateText();
                 }
             });

            AddContextListener<VTextEvent>(VTextEvent.Type.Delete, (obj) =>
             {
                 if (obj.Bean == view.Bean)
                 {
                     // A matching Delete disposes the view; this method itself removes none of the
                     // listeners registered above.
                     view.Dispose();
                 }
             });

            AddContextListener<SelectEvent>(SelectEvent.Type.UnSelectAll, (obj) =>
             {
                 view.HighlightView(false);
             });

            // Unlike the text dimension mediator, this handler does not unhighlight first, so
            // other VText views stay lit unless an UnSelectAll event comes before it.
            AddContextListener<SelectEvent>(SelectEvent.Type.SelectVText, (obj) =>
             {
                 if (obj.VTextBean == view.Bean)
                 {
                     view.HighlightView(true);
                 }
             });

            // There is no bean check, so every VText view re-runs UpdateText on a single UpdateAll
            // event.
            AddContextListener<VTextEvent>(VTextEvent.Type.UpdateAll, evt =>
             {
                 view.UpdateText();
             });
        }
    }
}
