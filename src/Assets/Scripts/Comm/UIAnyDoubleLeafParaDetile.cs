/*
 * Field-only struct, so each assignment copies every value and a saved copy is unaffected by later
 * edits.
 */
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 任意外框双开扇参数。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UIAnyDoubleLeafParaDetile
    {
        public LeafOpenMethod leafOpenMethod;
        public int angle;
        public BarJoinType frameJoinType;
        public int HGT;
        public int VGT;
    }
}
