/*
 * Rectangular frame fields plus one nested record for each corner. The nested records hold their
 * sizes in metres, while the outer points and wall height are in millimetres. Both are structs, so
 * copying the outer value copies all four corners. A default corner has AttachPos and
 * unfilledCornerType Null and zero sizes.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 不填角外框参数：矩形外框参数加四个角的缺角尺寸与形状。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UIFrameUCParaDetile
    {
        /// <summary>一个角的缺角：所在角、宽、高、拱高(m)与形状</summary>
        [Serializable]
        public struct UnfilledCornerPara
        {
            public UnfilledCornerAttachPos AttachPos;
            public float widthM;
            public float heightM;
            public float arcHeightM;
            public UnfilledCornerType unfilledCornerType;
        }

        public Vector2 P1MM;
        public Vector2 P2MM;
        public float WallHeightMM;
        public BarJoinType BarJonType;
        public HBarInfoModeEnum hBarInfoModeEnum;
        public VBarInfoModeEnum vBarInfoModeEnum;
        public UnfilledCornerPara LeftDownUnfilledCorner;
        public UnfilledCornerPara LeftUpUnfilledCorner;
        public UnfilledCornerPara RightDownUnfilledCorner;
        public UnfilledCornerPara RightUpUnfilledCorner;
    }
}
