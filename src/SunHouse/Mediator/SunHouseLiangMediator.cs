/*
 * Keeps one beam view in step with context events, filtering by reference to its own
 * SunHouseLiangBean. A vertex change becomes a LiangChangedEvent for each beam that contains the
 * vertex. This mediator and PlaneMediator then use that event to rebuild models. Selection sits in
 * the bean's Select flag: OnSelect sets it and publishes the move axis, and OnMoveEnd reads it to
 * turn a finished drag into a MoveLiangEvent.
 */
using System;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Mediator
{
    public class SunHouseLiangMediator : BaseMediator
    {
        [Inject] public SunHouseLiangView SunHouseLiangView;

        public override void Initialize()
        {
            AddContextListener<LiangChangedEvent>(LiangChangedEvent.Type.LiangChanged, OnLiangChange);
            AddContextListener<VertexChangedEvent>(VertexChangedEvent.Type.VertexChanged, OnVertexChange);
            AddContextListener<RemoveLiangEvent>(RemoveLiangEvent.Type.RemoveLiang, OnRemoveLiang);
            AddContextListener<SelectEvent>(SelectEvent.Type.SelectLiang, OnSelect) ;
            AddContextListener<SelectEvent>(SelectEvent.Type.UnSelectAll, OnUnselect) ;
            AddContextListener<MoveEvent>(MoveEvent.Type.End, OnMoveEnd);
            AddContextListener<UpdateLiangEvent>(UpdateLiangEvent.Type.UpdateLiang, OnUpdate);
            AddContextListener<UpdateLiangEvent>(UpdateLiangEvent.Type.UpdateTexture, OnUpdateTexture);
            base.Initialize();
        }

        /// <summary>
        /// Both UpdateTexture and UpdateLiang end in the same full UpdateModel rebuild.
        /// </summary>
        private void OnUpdateTexture(UpdateLiangEvent obj)
        {
            var liang = SunHouseLiangView.SunHouseLiangBean;
            if (ReferenceEquals(liang,obj.SunHouseLiangBean))
            {
                SunHouseLiangView.UpdateModel();
            }
        }
        private void OnUpdate(UpdateLiangEvent obj)
        {
            var liang = SunHouseLiangView.SunHouseLiangBean;
            if (ReferenceEquals(liang,obj.SunHouseLiangBean))
            {
                SunHouseLiangView.UpdateModel();
            }
        }

        private void OnMoveEnd(MoveEvent obj)
        {
            var liang = SunHouseLiangView.SunHouseLiangBean;
            if (liang.Select)
            {
                // The offset is Position minus Start; for example, a Start of (0,0,0) and a
                // Position of (0,0,4) give (0,0,4).
                Dispatch(new MoveLiangEvent(MoveLiangEvent.Type.MoveLiang, liang,  obj.Position - obj.Start));
            }
        }
        private void OnUnselect(SelectEvent obj)
        {
            // Unlike PlaneMediator.UnSelect, the flag and the view are cleared without first
            // checking Select.
            var liang = SunHouseLiangView.SunHouseLiangBean;
            liang.Select = false;
            SunHouseLiangView.Select(false);
        }

        private void OnSelect(SelectEvent obj)
        {
            var liang = SunHouseLiangView.SunHouseLiangBean;
            if (ReferenceEquals(obj.SunHouseLiangBean,liang))
            {
                liang.Select = true;
                SunHouseLiangView.Select(true);
                // The axis runs from the beam centre along GetNowMoveDir. A centre of (1,2,0) plus
                // direction (1,0,0) ends at (2,2,0).
                Vector3 center = liang.Center();
                Vector3 move = center+liang.GetNowMoveDir();
                Dispatch(new UpdateMoveAxisEvent(UpdateMoveAxisEvent.Type.UpdateMoveAxis, center, move,false ));
            }
            else
            {
                SunHouseLiangView.Select(false);
                liang.Select = false;
            }
        }

        private void OnRemoveLiang(RemoveLiangEvent obj)
        {
            if (ReferenceEquals(obj.SunHouseLiangBean, SunHouseLiangView.SunHouseLiangBean))
            {
                SunHouseLiangView.Dispose();
            }   
        }

        private void OnVertexChange(VertexChangedEvent obj)
        {
            SunHouseLiangBean liang = SunHouseLiangView.SunHouseLiangBean;
            if (liang.ContainsVertex(obj.SunHouseVertexBean))
            {
                // For a HuLiang the top is reset to (0,0,0) before LiangChangedEvent goes out, so
                // listeners see the reset value.
                if (liang.IsHuLiang())
                {
                    liang.SetHuTop(new Vector3());
                }

                // This mediator also listens to this event, so the beam's own view rebuilds in
                // OnLiangChange, and each PlaneMediator whose plane contains the beam rebuilds as
                // well.
                Dispatch(new LiangChangedEvent(LiangChangedEvent.Type.LiangChanged, liang));
            }
        }

        private void OnLiangChange(LiangChangedEvent obj)
        {
            if(ReferenceEquals(obj.SunHouseLiangBean,SunHouseLiangView.SunHouseLiangBean))
            {
                SunHouseLiangView.UpdateModel();
            }
        }
    }
}
