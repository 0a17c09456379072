/*
 * Represents one corner point of a frame, with its index, an optional marker GameObject and the
 * join style used there. SetShowMode tints the marker's material red, shown or hidden by the
 * frame's PosPointShowFlag. Setting AnyBarJoinType accepts the requested style only when both
 * frame bars meeting at this point are straight, and otherwise forces Straight45, which is also
 * the starting value.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class PosPointItem
    {
        private int index;
        private GameObject attachObject;
        private FrameBase frameBase;
        private AnyBarJoinType anyBarJoinType;

        public PosPointItem(int _index, FrameBase _frameBase)
        {
            this.index = _index;
            this.frameBase = _frameBase;
            anyBarJoinType = AnyBarJoinType.Straight45;
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public GameObject AttachObject
        {
            get { return attachObject; }
            set { attachObject = value; }
        }

        public FrameBase FrameBase
        {
            get { return frameBase; }
            set { frameBase = value; }
        }

        public AnyBarJoinType AnyBarJoinType
        {
            get { return anyBarJoinType; }
            // Routed through SetAnyBarJionType, so the stored value can differ from the one
            // assigned.
            set { SetAnyBarJionType(value); }
        }

        public void SetShowMode()
        {
            if (attachObject == null)
            {
                return;
            }
            if (frameBase == null)
            {
                return;
            }
            var _meshrenderer = attachObject.GetComponent<MeshRenderer>();
            // Alpha 1 shows the point and 0 hides it. Unity's Renderer.material gives this
            // renderer its own material instance, so only this marker changes.
            _meshrenderer.material.SetColor("_GridColor", new Color(1f, 0f, 0f, (frameBase.PosPointShowFlag ? 1f : 0f)));
        }

        private void SetAnyBarJionType(AnyBarJoinType value)
        {
            // The bar starting at this index and the bar before it meet here. Index 0 wraps to the
            // last bar, so with PointCount 4, bars 0 and 3 are checked.
            var _flag = frameBase.FrameBarGroup[index].IsArcBar();
            var _flagsetup = frameBase.FrameBarGroup[index - 1 < 0 ? frameBase.PointCount - 1 : index - 1].IsArcBar();
            if (!_flagsetup && !_flag)
            {
                anyBarJoinType = value;
            }
            else
            {
                // If either neighbouring bar is an arc, the request is ignored and Straight45 is
                // kept.
                anyBarJoinType = AnyBarJoinType.Straight45;
            }
        }
    }
}
