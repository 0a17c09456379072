/*
 * Connects one decoration view to context events. Position, height, rotate, scale,
 * direction-button and remove events act only when their bean is the view's own, and height and
 * position changes both go through UpdateModelPos. Selection shows the bound one frame later
 * through App.Schedule, and unselect-all hides the arrow buttons and bound on every decoration.
 */
using UnityEngine;
using SunHouse.Event;
using strange.extensions.mediation.impl;
using SunHouse.Bean;
using DG.Tweening;
using Assets.Scripts.App.Core;
using SunHouse.View;

namespace SunHouse.Mediator
{
	class DecorationMediator : BaseMediator
	{

		private DecorationView view;

		[Inject]
		public DecorationView View {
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
			AddContextListener<DecorationEvent>(DecorationEvent.Type.Remove, OnRemove);

			AddContextListener<DecorationEvent>(DecorationEvent.Type.UpdatePos, OnUpdatePos);
			AddContextListener<DecorationEvent>(DecorationEvent.Type.UpdateHeight, OnSetHeight);
			AddContextListener<DecorationEvent>(DecorationEvent.Type.Rotate, OnRotate);
			AddContextListener<DecorationEvent>(DecorationEvent.Type.Scale, OnScale);
			AddContextListener<DecorationEvent>(DecorationEvent.Type.ShowDirecBtns, OnShowDirec);
			AddContextListener<SelectEvent>(SelectEvent.Type.UnSelectAll, OnUnSelectAll);
			AddContextListener<SelectEvent>(SelectEvent.Type.SelectDecoration, OnSelect);
		}

		void OnSetHeight (DecorationEvent obj)
		{
			if (view.Bean == obj.DecorationBean) {
				view.UpdateModelPos ();
			}
		}

		void OnScale (DecorationEvent obj)
		{
			if (view.Bean == obj.DecorationBean) {
				view.Scale ();
			}
		}
		

		void OnRotate (DecorationEvent obj)
		{
			if (view.Bean == obj.DecorationBean) {
				view.UpdateRotation ();
			}
		}

		void OnSelect (SelectEvent obj)
		{
			// The bean check runs inside the callback scheduled one frame ahead, so it reads
			// view.Bean as it is at that later frame, not when the event fired.
			App.Schedule.ScheduleByFrameOnce(1 , ()=>{
				if (obj.DecorationBean == view.Bean) {
					view.ShowBound(true);
				}
			});
		}

		void OnUpdatePos (DecorationEvent obj)
		{
			if (obj.DecorationBean == view.Bean) {
				view.UpdateModelPos();
			}
		}

		void OnUnSelectAll(SelectEvent obj)
		{
			view.ClearArwBtns ();
			view.ShowBound(false);
		}




		void OnShowDirec(DecorationEvent obj)
		{
			if (view.Bean == obj.DecorationBean) {
				// CloneInfo is passed straight through, and the view chooses which direction
				// buttons to show from it.
				view.ShowDirecBtns (obj.CloneInfo);
			}
		}

		void OnRemove (DecorationEvent evt)
		{
			if (view.Bean == evt.DecorationBean) {
				view.Dispose ();
			}
		}
	}
}
