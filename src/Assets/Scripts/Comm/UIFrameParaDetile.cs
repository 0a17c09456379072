/*
 * The base field set that the BEW, CA, CAS, TR and UC structs repeat: corner points and wall
 * height in millimetres, join type and both label modes.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 矩形外框参数。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UIFrameParaDetile
    {
        public Vector2 P1MM;
        public Vector2 P2MM;
        public float WallHeightMM;
        public BarJoinType BarJonType;
        public HBarInfoModeEnum hBarInfoModeEnum;
        public VBarInfoModeEnum vBarInfoModeEnum;
    }
}
