/*
 * Stores a decoration accessory: an id, a position, a rotation, a number and a scale coefficient.
 * Its ID property hides the GUID field inherited from SunHouseBaseBean. So ID read through a
 * DecorationBean returns the private id, while read through a SunHouseBaseBean reference it
 * returns the GUID. The parameterless constructor leaves id null, Number 0 and the scale at 1.
 */
using UnityEngine;

namespace SunHouse.Bean
{
    /// <summary>
    /// 装饰配件
    /// </summary>
    public class DecorationBean : SunHouseBaseBean
    {
        private string id;
        private Vector3 position;
        private Quaternion rotation;
        private int number;

        //缩放系数 不包含开关门系数
        private float scaleCoefficient = 1f;

        public DecorationBean()
        {
        }

        /// <summary>
        /// Number stays 0 with this overload.
        /// </summary>
        public DecorationBean(string ID, Vector3 position, Quaternion rotation, float scale = 1)
        {
            id = ID;
            this.position = position;
            this.rotation = rotation;
            scaleCoefficient = scale;
        }

        public DecorationBean(string ID, Vector3 position, Quaternion rotation,int number, float scale = 1)
        {
            id = ID;
            this.position = position;
            this.rotation = rotation;
            scaleCoefficient = scale;
            this.number = number;
        }

        public int Number
        {
            get { return number; }
            set { number = value; }
        }

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        public Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Quaternion Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public float ScaleCoefficient
        {
            get { return scaleCoefficient; }
            set { scaleCoefficient = value; }
        }
    }
}
