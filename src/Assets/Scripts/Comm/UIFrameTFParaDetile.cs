/*
 * Two millimetre points, a divide count and Width1MM; unlike the other frame structs it has no
 * wall height or join type.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 三角框参数。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UIFrameTFParaDetile
    {
        public Vector2 P1MM;
        public Vector2 P2MM;
        public int DivideCount;
        public float Width1MM;
    }
}
