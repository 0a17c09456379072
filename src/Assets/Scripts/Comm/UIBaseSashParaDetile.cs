/*
 * Field-only struct; pathWayType is a string, so a default instance holds null there and zero in
 * the other members.
 */
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 推拉扇参数：扇数、轨道类型、连接方式、开启方式。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UIBaseSashParaDetile
    {
        public int count;
        public string pathWayType;
        public BarJoinType frameJoinType;
        public LeafOpenWay leafOpenWay;
    }
}
