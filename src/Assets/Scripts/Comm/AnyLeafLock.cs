namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 开启扇执手(锁)。与塑料门门锁 AnyLeafDoorLock 同一套算法：锁在合页对侧的扇梃中点，
    /// 向洞口内偏半个扇型材宽；AnyLeaf 同时持有两者，故以子类承接这个名字。
    /// </summary>
    public class AnyLeafLock : AnyLeafDoorLock
    {
        /// <summary>
        /// Adds nothing: position and mesh both come from the AnyLeafDoorLock constructor.
        /// </summary>
        public AnyLeafLock(string _holeIndexGuid, FrameBase _frameBase, LeafOpenWay _leafOpenWay)
            : base(_holeIndexGuid, _frameBase, _leafOpenWay)
        {
        }
    }
}
