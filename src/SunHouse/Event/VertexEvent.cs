/*
 * Vertex event that can carry a SunHouseVertexBean, a SunHouseVertexView, or both, depending on
 * the constructor; neither has a setter, so both are fixed once the event is built.
 */
using SunHouse.Bean;
using SunHouse.View;
using System;

namespace SunHouse.Event
{
    /// <summary>
    /// 节点的事件
    /// </summary>
    public class VertexEvent:BaseEvent
    {
        public enum Type
        {
            Update,
            Remove,
            Hightlight4TextDimension,
            Highlight4Move,
            Visible,
            UnVisible,
            ChangeScale,
        }

        private SunHouseVertexBean vertexBean;
        private SunHouseVertexView vertexView;


        public SunHouseVertexBean VertexBean
        {
            get
            {
                return vertexBean;
            }
        }

        public SunHouseVertexView VertexView
        {
            get
            {
                return vertexView;
            }
        }

        /// <summary>
        /// vertexBean is optional, so new VertexEvent(type) compiles through this overload with
        /// both fields null.
        /// </summary>
        public VertexEvent(Enum type,SunHouseVertexBean vertexBean = null) : base(type)
        {
            this.vertexBean = vertexBean;
        }

        /// <summary>
        /// This overload leaves vertexBean null; the three-argument one is the only way to carry
        /// both.
        /// </summary>
        public VertexEvent(Enum type,SunHouseVertexView vertexView) : base(type)
        {
            this.vertexView = vertexView;
        }

        public VertexEvent(Enum type,SunHouseVertexBean vertexBean,SunHouseVertexView vertexView) : base(type)
        {
            this.vertexBean = vertexBean;
            this.vertexView = vertexView;
        }
    }
}
