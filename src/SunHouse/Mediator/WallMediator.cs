/*
 * Listens for wall events on behalf of one injected WallView, rebuilding or disposing it.
 */
using System.Collections.Generic;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Mediator
{
    public class WallMediator : BaseMediator
    {
        [Inject]
        public WallView wallView;

        public WallMediator()
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            AddContextListener<WallEvent>(WallEvent.Type.Remove, OnRemoveWall);
            AddContextListener<WallEvent>(WallEvent.Type.Update, OnUpdateWall);
        }

        /// <summary>
        /// There is no bean check, so every wall view rebuilds its model on any Update event.
        /// </summary>
        private void OnUpdateWall(WallEvent obj)
        {
            wallView.UpdateModel();
        }


        private void OnRemoveWall(WallEvent evt)
        {
            // Removal disposes only the view whose wallBean is the event's bean.
            if (wallView.wallBean == evt.WallBean)
            {
                wallView.Dispose();
            }
        }
    }

}
