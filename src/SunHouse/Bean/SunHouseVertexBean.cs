/*
 * Holds one vertex point and a selection flag. UpdatePosition records the old point with
 * UndoRedoManager, then changes it and dispatches a VertexChangedEvent. GetMoveDirs builds move
 * directions from the world axes and the SunHouseLiangBeans linked to this vertex. GetNowMoveDir
 * and GetNextMoveDir cycle through them with an index kept out of JSON.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.App.Core;
using Assets.Scripts.Extensions;
using Newtonsoft.Json;
using SunHouse.Event;
using UndoMethods;
using UnityEngine;

namespace SunHouse.Bean
{
    public class SunHouseVertexBean : SunHouseBaseBean
    {
        public Vector3 Point;
        public bool Select;

        [JsonIgnore]
        private int _moveDirIndex;

        public SunHouseVertexBean()
        {
        }

        public SunHouseVertexBean(Vector3 point)
        {
            Point = point;
        }

        public void UpdatePosition(Vector3 point)
        {
            // The undo closure re-enters UpdatePosition with the earlier Point, so undoing also
            // pushes an entry and dispatches the change event.
            UndoRedoOperation<Vector3> undoRedoOperation = v => { UpdatePosition(v); };
            UndoRedoManager.Instance().Push(undoRedoOperation, Point, "撤销顶点更新");
            Point = point;
            App.Dispatch(new VertexChangedEvent(VertexChangedEvent.Type.VertexChanged, this));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        /// <summary>
        /// Same reference or both null is equal, exactly one null is unequal, otherwise vertices
        /// match by Point. Equals and GetHashCode stay with the base class, so List.Contains and
        /// dictionaries do not use this test.
        /// </summary>
        public static bool operator ==(SunHouseVertexBean lhs, SunHouseVertexBean rhs)
        {
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            if (ReferenceEquals(lhs, null)
                || ReferenceEquals(rhs, null))
            {
                return false;
            }

            return lhs.Point == rhs.Point;
        }

        public static bool operator !=(SunHouseVertexBean lhs, SunHouseVertexBean rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// 用于顶点自身的缩放
        /// </summary>
        /// <returns></returns>
        public Vector3 GetScale()
        {
            float vertexScale = App.Data.SettingData.GetVertexScale();
            return new Vector3(vertexScale, vertexScale, vertexScale);
        }

        /// <summary>
        /// 获得可移动方向
        /// </summary>
        /// <returns></returns>
        public List<Vector3> GetMoveDirs()
        {
            List<SunHouseLiangBean> list = SunHouseBean.Cur().FindLinagByVertex(this);

            List<Vector3> dirs = new List<Vector3> { Vector3.up, Vector3.right, Vector3.forward };
            for (int index = 0; index < list.Count; index++)
            {
                SunHouseLiangBean sunHouseLiangBean = list[index];
                // Points from the linked vertex toward this one: this vertex at (2,0,2) linked to
                // (0,0,0) gives about (0.71,0,0.71).
                Vector3 dir = (Point - sunHouseLiangBean.FindOtherVertex(this).Point).normalized;

                // A direction within 1 degree of an existing one or its opposite counts as a
                // duplicate; Find returns the zero vector when none matches.
                Vector3 predicateDir = dirs.Find(itr => Vector3.Angle(dir, itr) < 1 || Vector3.Angle(dir, -itr) < 1);

                if (predicateDir == default(Vector3))
                {
                    dirs.Add(dir.normalized);
                }
            }

            //统一移动方向
            for (int i = 0; i < dirs.Count; i++)
            {
                Vector3 dir = dirs[i];
                // Flips any direction more than 90 degrees from the vector running from the house
                // bounds' center to this vertex, so all face outward.
                if (Vector3.Angle(dir, Point - SunHouseBean.Cur().GetBounds().center) > 90)
                {
                    dirs[i] = -dir;
                }
            }
            return dirs;
        }

        public Vector3 GetNowMoveDir()
        {
            List<Vector3> moveDirs = GetMoveDirs();
            // The list is rebuilt on each call and can shrink, so a stale index wraps to 0.
            if (_moveDirIndex >= moveDirs.Count)
            {
                _moveDirIndex = 0;
            }
            return moveDirs[_moveDirIndex];
        }

        public Vector3 GetNextMoveDir()
        {
            List<Vector3> moveDirs = GetMoveDirs();
            // With three directions and index 2, this returns entry 0.
            _moveDirIndex++;
            if (_moveDirIndex >= moveDirs.Count)
            {
                _moveDirIndex = 0;
            }
            return moveDirs[_moveDirIndex];
        }

    }
}
