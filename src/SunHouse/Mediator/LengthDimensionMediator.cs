/*
 * Routes dimension-annotation events to one length dimension view and its bean. Most handlers act
 * only when the event's bean is the view's own, often writing the event's value onto the bean
 * before redrawing. Line width and visibility events apply to every instance. Removing an endpoint
 * vertex does not dispose the view directly but asks SunHouseBean.Cur() to delete the dimension,
 * while a Delete event for the matching bean disposes it.
 */
using UnityEngine;
using SunHouse.Event;
using SunHouse.Bean;
using DG.Tweening;
using Assets.Scripts.App.Data;
using strange.extensions.mediation.impl;

namespace SunHouse.Mediator
{
	public class LengthDimensionMediator : BaseMediator
	{
		SunHouse.View.LengthDimensionView view;
		[Inject]
		public SunHouse.View.LengthDimensionView View {
			get {
				return view;
			}
			set {
				view = value;
			}
		}
		

		
		public override void Initialize()
        {
            base.Initialize();
			AddContextListener<LengthDimensionEvent> (LengthDimensionEvent.Type.Delete , OnDelete );
			AddContextListener<LengthDimensionEvent> (LengthDimensionEvent.Type.UpdateStartEnd, OnUpdateStartEnd );
			AddContextListener<LengthDimensionEvent> (LengthDimensionEvent.Type.UpdateLengthText, OnUpdateLengthText  );
			AddContextListener<LengthDimensionEvent> (LengthDimensionEvent.Type.UpdateOffsetDis, OnUpdateOffsetDis  );
			AddContextListener<LengthDimensionEvent> (LengthDimensionEvent.Type.SwitchOffset, OnSwitchOffset  );
			AddContextListener<SunHouse.Event.SelectEvent> (SelectEvent.Type.UnSelectAll, OnUnSelectAll  );
			AddContextListener<SunHouse.Event.SelectEvent> (SelectEvent.Type.SelectLengthDimension, OnSelect   );
			AddContextListener<VertexChangedEvent>(VertexChangedEvent.Type.VertexChanged, OnVertexChanged);
			AddContextListener<SunHouse.Event.RemoveVertexEvent>(RemoveVertexEvent.Type.RemoveVertex, OnVertexRemove);
			AddContextListener<LengthDimensionEvent>(LengthDimensionEvent.Type.UpdateLineWidth , OnUpdateLineWidth);
            AddContextListener<LengthDimensionEvent>(LengthDimensionEvent.Type.SetVisable, OnSetVisable);
            AddContextListener<LengthDimensionEvent>(LengthDimensionEvent.Type.Update, OnUpdate);
            AddContextListener<LengthDimensionEvent>(LengthDimensionEvent.Type.SetLookAtCamera , OnSetLookAtCamera);
            AddContextListener<LengthDimensionEvent>(LengthDimensionEvent.Type.SetFontSize , OnSetFontSize);
            AddContextListener<LengthDimensionEvent>(LengthDimensionEvent.Type.SetColorIndex , OnSetColorIndex);
        }

        public void OnSetFontSize (LengthDimensionEvent obj)
        {
            if (view.Bean == obj.Bean) {
                // The size is read from the bean, not from a field of the event, so it must
                // already be set on the bean when the event is raised.
                view.SetFontSize(obj.Bean.FontSize);
            }
        }


        public void OnSetColorIndex (LengthDimensionEvent obj)
        {
            if (view.Bean == obj.Bean) {
                // As with font size, the colour index is read from the bean itself.
                view.SetColorIndex(obj.Bean.ColorIndex);
            }
        }



        void OnSetLookAtCamera(LengthDimensionEvent obj)
        {
           if (view.Bean == obj.Bean)
           {
				view.TextLookAtCamera(obj.IsSetLookAtCamera);
           }
        }

        void OnUpdate(LengthDimensionEvent obj)
        {
            if(view.Bean ==obj.Bean)
            {
				view.UpdatePos();
            }
        }

        void OnUnSelectAll(SelectEvent obj)
        {
			view.HighlightView(false);
        }

        void OnSelect(SelectEvent obj)
        {
			// Every dimension first drops its highlight, and then only the one whose bean matches
			// turns it back on, so one selection leaves a single highlighted view.
			view.HighlightView(false);
			if(obj.LengthDimensionBean == this.View.Bean)
            {
				view.HighlightView(true);
            }
        }

        void OnSetVisable (LengthDimensionEvent obj)
        {
			 // This applies to every dimension view with no bean check, and SetActive(false) hides
			 // the whole GameObject.
			 this.View.gameObject.SetActive (obj.Visable);
        }

		void OnUpdateLineWidth (LengthDimensionEvent obj)
		{
            // The width comes from the global setting data rather than the event, so every
            // dimension view takes the same value.
            view.SetLineWidth(Assets.Scripts.App.Core.App.Data.SettingData.GetBiaozhuLineWidth());
		}

		void OnUpdateOffsetDis (LengthDimensionEvent obj)
		{
			if (view.Bean == obj.Bean) {
				// The new offset is written to the bean first so that UpdatePos redraws after the
				// change.
				view.Bean.OffsetDis = obj.OffsetDis;
                View.UpdatePos();
			}
		}

		void OnSwitchOffset (LengthDimensionEvent obj)
		{
			if (view.Bean == obj.Bean) {
				// Same pattern as the offset distance: store OffsetIndex on the bean, then redraw.
				view.Bean.OffsetIndex = obj.OffsetIndex;
				view.UpdatePos();
			}
		}

		void OnUpdateLengthText (LengthDimensionEvent obj)
		{
			if (view.Bean == obj.Bean) {
				// The text is kept on both the bean and the displayed label so the two stay
				// consistent.
				view.Bean.LengthText = obj.LengthText;
                view.SetLengthText(obj.LengthText);
			}
		}

		void OnVertexRemove (RemoveVertexEvent obj)
		{
			// Either endpoint matching is enough, and deletion goes through the current
			// SunHouseBean rather than disposing here.
			if (this.View.Bean.Start == obj.SunHouseVertexBean || view.Bean.End == obj.SunHouseVertexBean) {
                SunHouseBean.Cur().DelDimension(this.View.Bean);
			}
		}

		void OnVertexChanged (VertexChangedEvent obj)
		{
			if (this.View.Bean.Start == obj.SunHouseVertexBean || this.View.Bean.End == obj.SunHouseVertexBean) {
				// Moving either endpoint vertex repositions the dimension.
				view.UpdatePos ();
			}
		}

		void OnDelete (LengthDimensionEvent obj)
		{
			if (view.Bean == obj.Bean) {
				view.Dispose ();
			}
		}

		void OnUpdateStartEnd (LengthDimensionEvent obj)
		{
			if (obj.Bean == view.Bean) {
				view.UpdatePos();
			}
		}
	}
}
