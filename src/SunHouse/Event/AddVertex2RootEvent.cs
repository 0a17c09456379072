/*
 * Carries a vertex GameObject in a public, writable VertexObj field set by the single constructor
 * under the AddVertex2Root type.
 */
using System;
using UnityEngine;   
using UnityEngine.UI;

namespace SunHouse.Event{
    /// <summary>
    /// 将组件添加到根节点上
    /// </summary>
    public class AddVertex2RootEvent : BaseEvent
    {
        public enum Type
        {
            AddVertex2Root,
        }
        public GameObject VertexObj;

        public AddVertex2RootEvent(Enum type, GameObject vertexObj) : base(type)
        {
            this.VertexObj = vertexObj;
        }
        
    }
    
}
