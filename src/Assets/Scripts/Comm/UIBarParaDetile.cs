using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 梃料定位参数：参照梃、对齐方式、偏移。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UIBarParaDetile
    {
        public RefBarPos RefBar;
        public BarAlign Align;
        public float Offset;
    }
}
