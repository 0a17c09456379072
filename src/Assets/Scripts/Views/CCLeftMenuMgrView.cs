namespace Assets.Scripts.Views
{
    /// <summary>
    /// Left menu of the door/window designer: the same two mutually exclusive tool panels as the
    /// sunroom's CCSHLeftMenuMgrView (Init wires the toggles and button highlights).
    /// </summary>
    public class CCLeftMenuMgrView : CCSHLeftMenuMgrView
    {
        /// <summary>
        /// 清除两个面板中工具按钮的高亮（MS_ResetDrawTool：取消绘图时）
        /// </summary>
        public void ResetDrawTool()
        {
            DoResetTool();
        }
    }
}
