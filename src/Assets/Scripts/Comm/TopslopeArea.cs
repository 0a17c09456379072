namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 顶部斜坡所在的外框区域：梃料按所属外框类型计算顶部斜切。Null is the default value.
    /// </summary>
    public enum TopslopeArea
    {
        Null,
        FrameNormal, //矩形框
        FrameCA, //圆弧框
        FrameCAS, //分段弧框
        FrameCASAny //分段弧框任意梃
    }
}
