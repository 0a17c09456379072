namespace DXFReader
{
    /// <summary>
    /// TABLES 段中表项（VPORT、VIEW、DIMSTYLE 等）的基类。
    /// 与 Entity 一样读到下一个组码 0 为止，那个属性留在 LastProperty。
    /// 子类 DIMSTYLE、VIEW、VPORT 在 TABLESonBase.cs 中，本类因此放在 TABLESonBase-Base.cs。
    /// </summary>
    public class TABLESonBase
    {
        public TABLESonBase()
        {
        }

        public TABLESonBase(ILoader dxfData, Property prop)
        {
            Property p = dxfData.Next();
            while (p != null && !ReadProperty(p))
            {
                p = dxfData.Next();
            }
            LastProperty = p;
        }

        /// <summary>
        /// 结束本表项的属性（组码 0），读到文件尾时为 null
        /// </summary>
        public Property LastProperty { get; set; }

        /// <summary>
        /// 返回 true 表示本表项读完（遇到组码 0）
        /// </summary>
        protected virtual bool ReadProperty(Property prop)
        {
            switch (prop.Code)
            {
                case 0: return true;
            }
            return false;
        }
    }
}
