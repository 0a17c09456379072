using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 转角梃参数。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UICornerBarGroupParaDetile
    {
        public Vector2 P1MM;
        public Vector2 P2MM;
        public float Angle;
    }
}
