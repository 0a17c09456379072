/*
 * Parameters for a piece of 3D text, held in a SunHouseBean subclass. The argument constructor
 * stores plane, position, font index and angle and fills fixed defaults: size 0.35, depth 0.2,
 * sample text and default face and edge material names. The parameterless constructor leaves every
 * value zero or null.
 */
using UnityEngine;

namespace SunHouse.Bean
{
    public class VTextBean : SunHouseBean
    {
        public VTextBean()
        {

        }

        public VTextBean(Vector3[] planeInfo, Vector3 position, int fontIndex = 0,float angle =0 )
        {
            this.FontIndex = fontIndex;
            this.PlaneInfo = planeInfo;
            this.Position = position;
            this.Angle = angle;

            Size = 0.35f;
            Depth = 0.2f;
            Text = "示例文字";

            FaceMaterial = "VTextDefalut";
            EdgeMaterial ="VTextEdgeDefalut";
        }

        public Vector3[] PlaneInfo
        {
            get;
            set;
        }
        public Vector3 Position
        {
            get;
            set;
        }
        public float Angle
        {
            get;
            set;
        }
        public float Size
        {
            get;
            set;
        }
        public float Depth
        {
            get;
            set;
        }
        public int FontIndex
        {
            get;
            set;
        }
        public string Text
        {
            get;
            set;
        }
        public string FaceMaterial
        {
            get;
            set;
        }
        public string EdgeMaterial
        {
            get;
            set;
        }


        /// <summary>
        /// Neither constructor sets these two URLs.
        /// </summary>
        public string FaceUrl;
        public string EdgeUrl;
    }
}
