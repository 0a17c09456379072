using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 防盗窗参数。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UISecurityFrameParaDetile
    {
        public int _count;
    }
}
