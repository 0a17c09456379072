/*
 * Keeps one downpipe view in step with context events. Remove disposes it only when the event's
 * bean is its own, and a vertex change or delete acts only when that vertex lies on the bean's
 * Path. An update event rebuilds every downpipe view, whatever its bean.
 */
using UnityEngine;
using SunHouse.Event;
using strange.extensions.mediation.impl;
using SunHouse.View;

namespace SunHouse.Mediator
{
	public class DownpipeMediator : BaseMediator
	{
		[Inject]
		public DownpipeView view;

		public DownpipeMediator ()
		{
		}

		public override void Initialize ()
		{
			base.Initialize ();
			AddContextListener<DownpipeEvent>(DownpipeEvent.Type.Remove,OnRemove);
			AddContextListener<DownpipeEvent>(DownpipeEvent.Type.Update,OnUpdate);
			AddContextListener<VertexChangedEvent>(VertexChangedEvent.Type.VertexChanged,OnVertexChanged);
			
			AddContextListener<DeleteEvent>(DeleteEvent.Type.DelVertex, OnVertexDel);
		}

		void OnUpdate (DownpipeEvent obj)
		{
			view.UpdateModel ();
		}

        void OnVertexDel(DeleteEvent obj)
        {
            var vertex = obj.SunHouseVertexBean;

            // Deleting any vertex on the path disposes the whole downpipe instead of rebuilding
            // it.
            if (view.Bean.Path.Contains(vertex))
            {
                view.Dispose();
            }
        }

		void OnVertexChanged (VertexChangedEvent obj)
		{
			var vertex = obj.SunHouseVertexBean;

			if (view.Bean.Path.Contains (vertex)) {
				view.UpdateModel ();
			}
		}

		void OnRemove (SunHouse.Event.DownpipeEvent evt)
		{
			if (evt.bean == view.Bean) {
				view.Dispose ();
			}
		}
	}
}
