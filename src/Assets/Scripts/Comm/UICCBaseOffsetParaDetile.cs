using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 构件左右间距(mm)。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UICCBaseOffsetParaDetile
    {
        public float leftXOffsetMM;
        public float rightXOffsetMM;
    }
}
