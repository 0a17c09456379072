namespace DXFReader
{
    /// <summary>
    /// 实体基类。构造时从数据源读属性，直到下一个组码 0（下一个实体或段结束）为止；
    /// 那个组码 0 的属性留在 LastProperty，交回给调用者继续读。
    /// </summary>
    public class Entity
    {
        public Entity()
        {
        }

        public Entity(ILoader dxfData, Property prop)
        {
            Property p = dxfData.Next();
            while (p != null && !ReadProperty(p))
            {
                p = dxfData.Next();
            }
            LastProperty = p;
        }

        /// <summary>
        /// 结束本实体的属性（组码 0），读到文件尾时为 null
        /// </summary>
        public Property LastProperty { get; set; }

        /// <summary>
        /// 返回 true 表示本实体读完（遇到组码 0）。子类处理自己的组码后返回 false，
        /// 其余组码交给基类。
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
