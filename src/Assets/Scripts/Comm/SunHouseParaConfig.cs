using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    ///     媒体窗的配置参数 媒体窗设计要素数字化表达的类的实现
    /// </summary>
    public static class SunHouseParaConfig
    {
        /// <summary>
        /// 媒体窗的配置常量
        /// </summary>
             public static CasementWindowsStandard casementWindowsStandard = CasementWindowsStandard.YSBTStandard;
       }   
}
