namespace DXFReader
{
    /// <summary>
    /// 属性对象
    /// </summary>
    public class Property
    {
        /// <summary>
        /// 构造属性实例
        /// </summary>
        public Property()
        {
        }

        /// <summary>
        /// 属性代码
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// 属性值
        /// </summary>
        public string Value { get; set; }
    }
}
