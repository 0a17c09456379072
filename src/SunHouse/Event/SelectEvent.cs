/*
 * Selection event with one public field per selectable bean type and one constructor per field.
 * Each constructor fills only its own field and leaves all others null, and the type-only
 * constructor fills none. The Type value and the filled field are not checked against each other,
 * so they must be passed in matching pairs.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 选中事件
    /// </summary>
    public class SelectEvent : BaseEvent
    {
        public enum Type
        {
            SelectVertex,
            SelectLiang,
            SelectPlane,
            UnSelectAll,
            SelectWall,
            SelectLine,
            SelectDecoration,
            SelectFlume,
            SelectCustomFlowPath,
            SelectEnvironment,
            SelectLengthDimension,
            SelectTextDimension,
            SelectCustomTexture,
            SelectVText,
            SelectStair,
            SelectDownpipe,
        }
        /// <summary>
        /// All fields are public and writable, so a bean reference can also be changed after the
        /// event is built.
        /// </summary>
        public SunHouseVertexBean SunHouseVertexBean;
        public SunHouseLiangBean SunHouseLiangBean;

        public SunHousePlaneBean SunHousePlaneBean;

        /// <summary>
        /// Named wallBean in lower case, unlike the other fields, and filled by the WallBean
        /// overload.
        /// </summary>
        public WallBean wallBean;

        public DecorationBean DecorationBean;

        public CanvasLineBean CanvasLineBean;

        public FlumeBean FlumeBean;

        public DownpipeBean DownpipeBean;

        public CustomFlowPathBean CustomFlowPathBean;
        public LengthDimensionBean LengthDimensionBean;
        public TextDimensionBean TextDimensionBean;

        public CustomTextureBean CustomTextureBean;
        public EnvironmentBean EnvironmentBean;
        public VTextBean VTextBean;
        public  StairsBean StairBean;
        /// <summary>
        /// Overloads are chosen by the static type of the second argument, so a null must be cast
        /// to the intended bean type to reach the right constructor.
        /// </summary>
        public SelectEvent(Enum type, SunHouseVertexBean sunHouseVertexBean) : base(type)
        {
            this.SunHouseVertexBean = sunHouseVertexBean;
        }

        public SelectEvent(Enum type, SunHouseLiangBean sunHouseLiangBean) : base(type)
        {
            this.SunHouseLiangBean = sunHouseLiangBean;
        }

        public SelectEvent(Enum type, SunHousePlaneBean sunHousePlaneBean) : base(type)
        {
            this.SunHousePlaneBean = sunHousePlaneBean;
        }

        public SelectEvent(Enum type,WallBean wallBean) : base(type)
        {
            this.wallBean = wallBean;
        }

        public SelectEvent(Enum type, CanvasLineBean canvasLineBean) : base(type)
        {
            this.CanvasLineBean = canvasLineBean;
        }

        public SelectEvent(Enum type, DecorationBean decorationBean) : base(type)
        {
            this.DecorationBean = decorationBean;
        }

        /// <summary>
        /// For example, passing SelectFlume with a FlumeBean sets FlumeBean here and leaves the
        /// other fourteen fields null.
        /// </summary>
        public SelectEvent(Enum type, FlumeBean flumeBean) : base(type)
        {
            this.FlumeBean = flumeBean;
        }

        public SelectEvent(Enum type, DownpipeBean downpipeBean) : base(type)
        {
            this.DownpipeBean = downpipeBean;
        }

        public SelectEvent(Enum type, CustomFlowPathBean customFlowPathBean) : base(type)
        {
            this.CustomFlowPathBean = customFlowPathBean;
        }

        /// <summary>
        /// The parameter is spelled diemnsionBean; it fills LengthDimensionBean.
        /// </summary>
        public SelectEvent(Enum type, LengthDimensionBean diemnsionBean) : base(type) {
            this.LengthDimensionBean = diemnsionBean;
        }
        public SelectEvent(Enum type, TextDimensionBean textDimensionBean) : base(type) {
            this.TextDimensionBean = textDimensionBean;
        }
        public SelectEvent(Enum type, CustomTextureBean bean) : base(type)
        {
            this.CustomTextureBean = bean;
        }
        public SelectEvent(Enum type, EnvironmentBean environmentBean) : base(type)
        {
            this.EnvironmentBean = environmentBean;
        }
        public SelectEvent(Enum type,VTextBean vtextBean) : base(type) {
            this.VTextBean = vtextBean;
        }

        /// <summary>
        /// Fills StairBean, whose field name differs by one letter from its StairsBean type.
        /// </summary>
        public SelectEvent(Enum type, StairsBean stairBean) : base(type)
        {
            this.StairBean = stairBean;
        }

        /// <summary>
        /// Every bean field stays null here, so only the Type value carries meaning.
        /// </summary>
        public SelectEvent(Enum type ) : base(type)
        {
          
        }
    }
}
