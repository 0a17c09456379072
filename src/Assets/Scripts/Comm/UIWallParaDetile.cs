/*
 * Four independent flags, one per side; a default instance leaves every side unattached (false).
 */
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 墙体四边是否贴靠。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UIWallParaDetile
    {
        public bool _upAttach;
        public bool _downAttach;
        public bool _leftAttach;
        public bool _rightAttach;
    }
}
