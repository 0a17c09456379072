using System.Xml.Schema;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class AnyFrameFactory
    {
        public AnyFrameFactory() { }

        /// <summary>
        /// Static entry point for custom frames; the instance constructor is never needed to call
        /// it. The frame gets its own copy, so resizing it leaves the create command's parameter
        /// (saved and replayed) at the created size.
        /// </summary>
        public static FrameBase CreateCustom(AnyFrameParameter anyFrameParameter)
        {
            return new AnyFrame((AnyFrameParameter)System.Activator.CreateInstance(anyFrameParameter.GetType(), anyFrameParameter));
        }
    }
}
