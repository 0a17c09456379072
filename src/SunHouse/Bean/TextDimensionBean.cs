/*
 * Data for a text annotation: a position, the text ("0" by default in every argument constructor)
 * and the vertex, Liang or plane bean it belongs to. Each single-target constructor sets one of
 * the three and leaves the others null. The five-argument one stores all three as given; its
 * summary asks that only one be non-null. The parameterless constructor leaves every target and
 * the text null, to be filled through the properties.
 */
using UnityEngine;

namespace SunHouse.Bean
{
    /// <summary>
    /// 文字标注的模型对象
    /// </summary>
    public class TextDimensionBean : SunHouseBaseBean
    {
        /// <summary>
        /// At most one of these three is expected to be set, so code reading a TextDimensionBean
        /// tests which is non-null to know what it annotates.
        /// </summary>
        private SunHouseVertexBean vertexBean;
        private SunHouseLiangBean liangBean;
        private SunHousePlaneBean planeBean;
        private Vector3 textPosition;
        private string text;

        #region 构造函数

        /// <summary>
        /// 顶点标注
        /// </summary>
        /// <param name="vertexBean"></param>
        /// <param name="text"></param>
        /// <param name="textPosition"></param>
        public TextDimensionBean(SunHouseVertexBean vertexBean, Vector3 textPosition, string text = "0")
        {
            this.vertexBean = vertexBean;
            this.textPosition = textPosition;
            this.text = text;
        }

        /// <summary>
        /// 梁标注
        /// </summary>
        /// <param name="liangBean"></param>
        /// <param name="text"></param>
        /// <param name="textPosition"></param>
        public TextDimensionBean(SunHouseLiangBean liangBean, Vector3 textPosition, string text = "0")
        {
            this.liangBean = liangBean;
            this.textPosition = textPosition;
            this.text = text;
        }

        /// <summary>
        /// 面标注
        /// </summary>
        /// <param name="planeBean"></param>
        /// <param name="textPosition"></param>
        /// <param name="text"></param>
        public TextDimensionBean(SunHousePlaneBean planeBean, Vector3 textPosition, string text = "0")
        {
            this.planeBean = planeBean;
            this.textPosition = textPosition;
            this.text = text;
        }

        /// <summary>
        /// 参数不全可以为null 用法：使其中只有一个不为null
        /// </summary>
        /// <param name="vertexBean"></param>
        /// <param name="liangBean"></param>
        /// <param name="planeBean"></param>
        public TextDimensionBean(SunHouseVertexBean vertexBean, SunHouseLiangBean liangBean, SunHousePlaneBean planeBean, Vector3 textPosition, string text = "0")
        {
            this.vertexBean = vertexBean;
            this.liangBean = liangBean;
            this.planeBean = planeBean;
            this.textPosition = textPosition;
            this.text = text;
        }
        #endregion

        /// <summary>
        /// Text stays null here, not "0", until Text is assigned.
        /// </summary>
        public TextDimensionBean() { }
        public Vector3 TextPosition { get => textPosition; set => textPosition = value; }
        public SunHouseVertexBean VertexBean { get => vertexBean; set => vertexBean = value; }
        public SunHouseLiangBean LiangBean { get => liangBean; set => liangBean = value; }
        public SunHousePlaneBean PlaneBean { get => planeBean; set => planeBean = value; }
        public string Text { get => text; set => text = value; }
    }
}
