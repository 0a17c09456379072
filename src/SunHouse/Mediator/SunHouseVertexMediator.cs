/*
 * Keeps one vertex view in step with context events. A vertex is selected in one of two ways:
 * directly through SelectVertex, which also publishes a move axis, or through a beam, where
 * SelectLiang marks that beam's start and end vertices. The private _selectedWithLiang flag
 * records the beam route, so OnMoveEnd moves only directly selected vertices. SelectVertex and
 * UnSelectAll both reset that flag. The scale, visibility and VertexChanged handlers act on every
 * vertex view without checking the bean.
 */
using System;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Mediator
{
    public class SunHouseVertexMediator : BaseMediator
    {
        [Inject] public SunHouseVertexView SunHouseVertexView;

        /// <summary>
        /// True while this vertex is selected only because a beam starting or ending at it was
        /// selected; OnSelect and OnUnSelect set it back to false.
        /// </summary>
        private bool _selectedWithLiang;

        public override void Initialize()
        {
            AddContextListener<VertexVisibleEvent>(VertexVisibleEvent.Type.VertexVisible, SetVertexVisible);
            AddContextListener<VertexChangedEvent>(VertexChangedEvent.Type.VertexChanged, OnVertexChange);
            AddContextListener<RemoveVertexEvent>(RemoveVertexEvent.Type.RemoveVertex, OnRemoveVertex);
            AddContextListener<SelectEvent>(SelectEvent.Type.SelectVertex, OnSelect);
            AddContextListener<SelectEvent>(SelectEvent.Type.UnSelectAll, OnUnSelect);
            AddContextListener<SelectEvent>(SelectEvent.Type.SelectLiang, OnSelectLiang);
            AddContextListener<MoveEvent>(MoveEvent.Type.End, OnMoveEnd);
            AddContextListener<UpdateVertexEvent>(UpdateVertexEvent.Type.UpdateVertex, OnUpdate);
            AddContextListener<VertexEvent>(VertexEvent.Type.ChangeScale, OnChangeScale);
            AddContextListener<VertexEvent>(VertexEvent.Type.Hightlight4TextDimension,OnHighlight4TextDimension);
            AddContextListener<VertexEvent>(VertexEvent.Type.Hightlight4TextDimension,OnHiglight4Dimension);
            base.Initialize();
        }

        private void OnHiglight4Dimension(VertexEvent obj)
        {
            if (obj.VertexBean == SunHouseVertexView.SunHouseVertexBean)
            {
                Debug.LogError("TODO:Highlight for Dimension");
            }
        }

        private void OnHighlight4TextDimension(VertexEvent obj)
        {
            if (obj.VertexBean == SunHouseVertexView.SunHouseVertexBean)
            {
                Debug.LogError("TODO:Highlight for TextDimension");
            }
        }

        /// <summary>
        /// There is no bean check, so every vertex view rescales on each ChangeScale event.
        /// </summary>
        private void OnChangeScale(VertexEvent obj)
        {
            SunHouseVertexView.UpdateScale();
        }

        private void OnUpdate(UpdateVertexEvent obj)
        {
            if (obj.SunHouseVertexBean == SunHouseVertexView.SunHouseVertexBean)
            {
                SunHouseVertexView.UpdateModel();
            }
        }

        private void OnSelectLiang(SelectEvent obj)
        {
            // A SelectLiang event without a beam leaves the vertex untouched.
            if (obj.SunHouseLiangBean != null)
            {
                SunHouseLiangBean liang = obj.SunHouseLiangBean;
                SunHouseVertexBean vertex = SunHouseVertexView.SunHouseVertexBean;
                // Start and end are tested separately. A vertex that is both gets both materials,
                // with the end material applied last, and Select and _selectedWithLiang are set
                // either way.
                if (liang.Start == vertex)
                {
                    SunHouseVertexView.SetSelectLiangStartMaterial();
                    // Select is set here, but a vertex selected with its beam is not repositioned
                    // by OnMoveEnd.
                    vertex.Select = true;
                    _selectedWithLiang = true;
                }
                if (liang.End == vertex)
                {
                    SunHouseVertexView.SetSelectLiangEndMaterial();
                    vertex.Select = true;
                    _selectedWithLiang = true;
                }
            }
        }

        private void OnUnSelect(SelectEvent obj)
        {
            var vertex = SunHouseVertexView.SunHouseVertexBean;
            // The flag is cleared before the Select test, so even an unselected vertex drops the
            // beam-selection mark.
            _selectedWithLiang = false;
            if (vertex.Select)
            {
                vertex.Select = false;
                SunHouseVertexView.Select(false);
            }
        }

        private void OnMoveEnd(MoveEvent obj)
        {
            // UpdatePosition receives the absolute end point, whereas planes and beams receive
            // Position minus Start. A beam-selected vertex is skipped here because
            // SunHouseLiangMediator sends that drag as a MoveLiangEvent.
            if (SunHouseVertexView.SunHouseVertexBean.Select && !_selectedWithLiang)
            {
                SunHouseVertexView.SunHouseVertexBean.UpdatePosition(obj.Position);
            }
        }

        private void OnSelect(SelectEvent obj)
        {
            // The flag is reset for every vertex on any SelectVertex event, before the match test.
            _selectedWithLiang = false;
            if (obj.SunHouseVertexBean == SunHouseVertexView.SunHouseVertexBean)
            {
                SunHouseVertexView.SunHouseVertexBean.Select = true;
                SunHouseVertexView.Select(true);
                // The axis runs from the vertex point along GetNowMoveDir. A point of (0,3,0) and
                // direction (0,0,1) give (0,3,1).
                Vector3 pos = SunHouseVertexView.SunHouseVertexBean.Point;
                Vector3 dir = SunHouseVertexView.SunHouseVertexBean.GetNowMoveDir();
                var dest = pos + dir;
                Dispatch(new UpdateMoveAxisEvent(UpdateMoveAxisEvent.Type.UpdateMoveAxis, pos, dest, false));
            }
            else
            {
                SunHouseVertexView.SunHouseVertexBean.Select = false;
            }
        }

        private void OnRemoveVertex(RemoveVertexEvent obj)
        {
            if (obj.SunHouseVertexBean == SunHouseVertexView.SunHouseVertexBean)
            {
                SunHouseVertexView.Dispose();
            }
        }

        private void OnVertexChange(VertexChangedEvent obj)
        {
            // Every vertex view rebuilds on any VertexChanged event, not only the changed vertex.
            // SunHouseLiangMediator handles the same event to pass the change on to beams.
            SunHouseVertexView.UpdateModel();
        }

        private void SetVertexVisible(VertexVisibleEvent obj)
        {
            // Shows or hides the whole GameObject, children included, for every vertex view at
            // once.
            SunHouseVertexView.gameObject.SetActive(obj.Visible);
        }
    }
}
