/*
 * Keeps one flume view in step with context events. Removal filters by the event's bean, and
 * vertex changes and deletions act only when Contanis reports the vertex is part of flumeBean. An
 * update event rebuilds every flume view without a bean check.
 */
using UnityEngine;
using SunHouse.Event;
using strange.extensions.mediation.impl;
using SunHouse.Bean;
using SunHouse.View;

namespace SunHouse.Mediator
{
	public class FlumeMediator : BaseMediator
	{
		[Inject]
		public FlumeView FlumeView;

		public FlumeMediator ()
		{
		}

		public override void Initialize ()
		{
			base.Initialize ();
			AddContextListener<FlumeEvent>(FlumeEvent.Type.Remove,OnRemove);
			AddContextListener<FlumeEvent>(FlumeEvent.Type.Update,OnUpdate);
			AddContextListener<VertexChangedEvent>(VertexChangedEvent.Type.VertexChanged,OnVertexChanged);
			
			AddContextListener<DeleteEvent>(DeleteEvent.Type.DelVertex, OnVertexDel);
		}

		void OnUpdate (FlumeEvent obj)
		{
			FlumeView.UpdateModel ();
		}

		void OnVertexDel (DeleteEvent obj)
		{
			var vertex = obj.SunHouseVertexBean;
			
			// A deleted vertex disposes the flume outright, while a changed vertex only rebuilds
			// it.
			if (FlumeView.flumeBean.Contanis (vertex)) {
				FlumeView.Dispose ();
			}
			
			
		}

		void OnVertexChanged (VertexChangedEvent obj)
		{
			var vertex = obj.SunHouseVertexBean;
			
			if (FlumeView.flumeBean.Contanis (vertex)) {
				FlumeView.UpdateModel ();
			}
		}

		void OnRemove (FlumeEvent evt)
		{
			if (evt.FlumeBean == FlumeView.flumeBean) {
				FlumeView.Dispose ();
			}
		}
	}
}
