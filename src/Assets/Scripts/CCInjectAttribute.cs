using System;

namespace Assets.Scripts
{
    /// <summary>
    /// 注入标记：strange 的注入器按成员类型（有 key 时按类型加 key，如 ContextKeys.CONTEXT_VIEW）填充带此标记的字段和属性。
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class CCInjectAttribute : Attribute
    {
        public CCInjectAttribute()
        {
        }

        public CCInjectAttribute(object key)
        {
            this.key = key;
        }

        /// <summary>
        /// The binding name the value is looked up under; null for the unnamed binding.
        /// </summary>
        public object key { get; private set; }
    }
}
