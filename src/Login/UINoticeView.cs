/*
 * Login notice view that keeps its UINoticeCom at child 0 and its first transition in _show. The
 * transition is only stored here, and nothing in this class plays it.
 */
namespace Login
{
    public partial class UINoticeView : FairyGUI.GComponent
    {
        public UINoticeCom _com;
        public FairyGUI.Transition _show;
        public const string URL = "ui://qzl922smytxv16";
        
        public static UINoticeView CreateInstance()
        {
            return (UINoticeView)FairyGUI.UIPackage.CreateObject("Login", "NoticeView");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._com = (UINoticeCom)this.GetChildAt(0);
            this._show = this.GetTransitionAt(0);
        }
    }
}
