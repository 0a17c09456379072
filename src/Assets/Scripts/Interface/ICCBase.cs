using UnityEngine;

namespace Assets.Scripts.Interface
{
    /// <summary>
    /// 门窗构件的公共接口：按参数重算，以及点选检查。CCBase 实现它，各构件再覆写。
    /// </summary>
    public interface ICCBase
    {
        /// <summary>根据最新参数重新计算构件</summary>
        void ReCal();

        /// <summary>点(世界坐标, m)是否落在构件上</summary>
        bool CheckIn(Vector3 touchPt);
    }
}
