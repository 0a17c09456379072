using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 任意外框中梃两端的相对向量。界面提交时写入 CurrentData，撤销时用 PreData 还原。
    /// </summary>
    [Serializable]
    public struct UIAnyBarParaDetile
    {
        public Vector2d P1Vector;
        public Vector2d P2Vector;
    }
}
