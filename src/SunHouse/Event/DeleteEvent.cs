/*
 * Delete event whose constructors each fill at most one of three public bean fields, vertex, liang
 * or plane, chosen by argument type; the type-only constructor fills none.
 */
using SunHouse.Bean;
using System;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 删除节点的事件
    /// </summary>
    public class DeleteEvent:BaseEvent
    {
        public enum Type
        {
            DelVertex,
            DelLiang,
            DelPlane,
            Globle,
        }
        public SunHouseVertexBean SunHouseVertexBean;
        public SunHouseLiangBean SunHouseLiangBean;

        public SunHousePlaneBean SunHousePlaneBean;

        /// <summary>
        /// The Enum argument is not checked against the bean, so a sender must pair, for example,
        /// DelVertex with a SunHouseVertexBean.
        /// </summary>
        public DeleteEvent(Enum type,SunHouseVertexBean sunHouseVertexBean) : base(type)
        {
            this.SunHouseVertexBean = sunHouseVertexBean;
        }

        public DeleteEvent(Enum type, SunHouseLiangBean sunHouseLiangBean) : base(type)
        {
            this.SunHouseLiangBean = sunHouseLiangBean;
        }

        public DeleteEvent(Enum type, SunHousePlaneBean sunHousePlaneBean) : base(type)
        {
            this.SunHousePlaneBean = sunHousePlaneBean;
        }

        public DeleteEvent(Enum type):base(type)
        {

        }
    }
}
