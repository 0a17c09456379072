/*
 * Holds a custom outline's parameters: on top of the base width, height and anchor, it keeps an
 * array of 3D points and an array of doubles, which Json.NET serializes through the private fields
 * rather than the properties.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 自定义任意边形参数类
    /// </summary>
    public class AnyFrameParameter_Custom : AnyFrameParameter
    {
        [JsonProperty]
        private Vector3d[] vectorArray;

        [JsonProperty]
        private double[] heightArray;

        public AnyFrameParameter_Custom()
        {
            // Sets TypeName to the runtime class name, here "AnyFrameParameter_Custom".
            TypeName = GetType().Name;
        }

        public AnyFrameParameter_Custom(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, Vector3d[] _vectorArray, double[] _heightArray) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            VectorArray = _vectorArray;
            HeightArray = _heightArray;
        }
        public AnyFrameParameter_Custom(AnyFrameParameter_Custom _anyFrameParameter_Custom):base(_anyFrameParameter_Custom)
        {
            // Only the array references are copied, so the new object and the source share the
            // same elements; changing an entry in one shows in both.
            VectorArray = _anyFrameParameter_Custom.VectorArray;
            HeightArray = _anyFrameParameter_Custom.HeightArray;
        }

        [JsonIgnore]
        public Vector3d[] VectorArray
        {
            set
            {
                vectorArray = value;
            } get
            {
                return vectorArray;
            }
        }

        [JsonIgnore]
        public double[] HeightArray
        {
            set
            {
                heightArray = value;
            }get { return heightArray; }
            
        }
    }
}
