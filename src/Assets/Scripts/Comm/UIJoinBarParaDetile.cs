using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 连接梃参数。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UIJoinBarParaDetile
    {
        public Vector2 P1MM;
        public Vector2 P2MM;
    }
}
