namespace Assets.Scripts
{
    /// <summary>
    /// 生成 Guid 的扩展。类里有名为 Guid 的字符串属性时，Guid.NewGuid() 落到这里，
    /// 返回一个新的 System.Guid，与 System.Guid.NewGuid() 相同。
    /// </summary>
    public static class GuidExtension
    {
        public static System.Guid NewGuid(this string self)
        {
            return System.Guid.NewGuid();
        }
    }
}
