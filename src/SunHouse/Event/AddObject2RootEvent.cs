/*
 * Carries one GameObject whose kind is named by the Type value, which ranges over fourteen cases
 * from Vertex to Downpipe.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 将组件添加到根节点上
    /// </summary>
    public class AddObject2RootEvent : BaseEvent
    {
        public enum Type
        {
            Vertex,
            Liang,
            Plane,
            Flume,
            Wall,
            Decoration,
            Dimension,
            Environment,
            CustomFlowPath,
            TextDimension,
            CustomTexture,
            VText,
            Stairs,
            Downpipe,
        }
        /// <summary>
        /// The GameObject is fixed at construction: Obj has only a getter, so code holding the
        /// event cannot swap the object out.
        /// </summary>
        private GameObject obj;

        public AddObject2RootEvent(Enum type, GameObject obj) : base(type)
        {
            this.obj = obj;
        }

        public GameObject Obj
        {
            get
            {
                return obj;
            }
        }
    }

}
