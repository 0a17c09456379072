/*
 * Carries a SunHouseLiangBean with either a position or a count, chosen by constructor overload;
 * whichever value the chosen overload skips keeps its default.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 打断
    /// </summary>
    public class DaduanEvent : BaseEvent
    {
        public enum Type
        {
            Daduan
        }
        public SunHouseLiangBean SunHouseLiangBean;


        /// <summary>
        /// Starts at (0,0,0), which is also what the count overload leaves here.
        /// </summary>
        public Vector3 Position = new Vector3();

        public DaduanEvent(Enum type,SunHouseLiangBean sunHouseLiangBean,Vector3 ps) : base(type)
        {
            this.SunHouseLiangBean = sunHouseLiangBean;

            this.Position = ps;
        }

        public int DengfenCount;

        /// <summary>
        /// 等分事件
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sunHouseLiangBean"></param>
        /// <param name="dengfenCount"></param>
        public DaduanEvent(Enum type, SunHouseLiangBean sunHouseLiangBean, int dengfenCount) : base(type)
        {
            this.SunHouseLiangBean = sunHouseLiangBean;

            this.DengfenCount = dengfenCount;
        }
    }
}
