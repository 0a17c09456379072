/*
 * Login notice box that keeps its content component at child 2 and a close button at child 3.
 * Children 0 and 1 are not kept, and UINoticeContent must be registered for the cast to succeed.
 */
namespace Login
{
    public partial class UINoticeCom : FairyGUI.GComponent
    {
        public UINoticeContent _content;
        public FairyGUI.GButton _btnClose;
        public const string URL = "ui://qzl922smytxv1b";
        
        public static UINoticeCom CreateInstance()
        {
            return (UINoticeCom)FairyGUI.UIPackage.CreateObject("Login", "NoticeCom");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._content = (UINoticeContent)this.GetChildAt(2);
            this._btnClose = (FairyGUI.GButton)this.GetChildAt(3);
        }
    }
}
