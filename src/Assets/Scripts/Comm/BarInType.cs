namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 梃料插入的目标：不插入、插入普通梃、插入弧形梃。InNothing is the default value.
    /// </summary>
    public enum BarInType
    {
        InNothing,
        InNormal,
        InArcBar
    }
}
