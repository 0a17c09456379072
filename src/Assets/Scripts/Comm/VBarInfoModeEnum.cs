namespace Assets.Scripts.Comm
{
    /// <summary>
    /// in aniframe, bar's label info,  V direction's show mode
    /// </summary>
    public enum VBarInfoModeEnum
    {
        /// <summary>
        /// un know
        /// </summary>
        Null,

        /// <summary>
        /// 不显示
        /// </summary>
        None,

        /// <summary>
        /// up
        /// </summary>
        Up,

        /// <summary>
        /// down
        /// </summary>
        Down,

        /// <summary>
        /// 关闭（隐藏竖梃标注）
        /// </summary>
        Close
    }
}
