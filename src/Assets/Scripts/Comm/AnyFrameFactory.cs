using System.Xml.Schema;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class AnyFrameFactory
    {
        public AnyFrameFactory() { }

        /// <summary>
        /// Static entry point for custom frames; the instance constructor is never needed to call
        /// it.
        /// </summary>
        public static FrameBase CreateCustom(AnyFrameParameter anyFrameParameter)
        {
            return new AnyFrame(anyFrameParameter);
        }
    }
}
