using System;
using System.Collections.Generic;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 任意外框各顶点的连接方式。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UIAnyPosPointParaDetile
    {
        public List<UIPosItemPara> PosItemParaList;
    }
}
