using Assets.Scripts.Comm;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 任意边形参数Base类型
    /// </summary>
    public class AnyBaseParameter
    {
        /// <summary>
        /// 该对象的类型基础名字
        /// </summary>
        public string TypeName;
        /// <summary>
        /// 生成参数的命令管理类型
        /// </summary>
        public SHCommandType cmdType;

        /// <summary>
        /// Leaves TypeName empty; each derived class sets it in its own constructor.
        /// </summary>
        public AnyBaseParameter()
        {
        }

    }
}
