using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 任意外框梃的拱高(m)。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UIAnyFrameBarParaDetile
    {
        public double ArcHeightM;
    }
}
