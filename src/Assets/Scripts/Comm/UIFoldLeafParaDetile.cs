/*
 * Leaf counts are plain ints with no validation, so zero or negative values pass through;
 * assignment copies every field.
 */
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 折叠扇参数。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UIFoldLeafParaDetile
    {
        public int leftCount;
        public int rightCount;
        public bool existJointBar;
        public LeafOpenMethod leafOpenMethod;
        public BarJoinType barJoinType;
    }
}
