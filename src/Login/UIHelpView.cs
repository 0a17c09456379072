/*
 * Login help panel that keeps three text fields and four buttons, read by child index after the
 * base build. Two of the buttons are UIButtonPhoneHelp and one is UIButtonUrl, so those classes
 * must be registered before this view is created.
 */
namespace Login
{
    public partial class UIHelpView : FairyGUI.GComponent
    {
        public FairyGUI.GTextField _txtTel;
        public FairyGUI.GTextField _txtUrl;
        public UIButtonPhoneHelp _btnCopyTel;
        public FairyGUI.GTextField _txtQQ;
        public UIButtonPhoneHelp _btnCopyQQ;
        public FairyGUI.GButton _btnClose;
        public UIButtonUrl _btnHelpUrl;
        public const string URL = "ui://qzl922smytxv1d";
        
        public static UIHelpView CreateInstance()
        {
            return (UIHelpView)FairyGUI.UIPackage.CreateObject("Login", "HelpView");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._txtTel = (FairyGUI.GTextField)this.GetChildAt(2);
            this._txtUrl = (FairyGUI.GTextField)this.GetChildAt(3);
            this._btnCopyTel = (UIButtonPhoneHelp)this.GetChildAt(4);
            this._txtQQ = (FairyGUI.GTextField)this.GetChildAt(5);
            this._btnCopyQQ = (UIButtonPhoneHelp)this.GetChildAt(6);
            // Indices 0, 1 and 7 are skipped, so the close button is child 8.
            this._btnClose = (FairyGUI.GButton)this.GetChildAt(8);
            this._btnHelpUrl = (UIButtonUrl)this.GetChildAt(9);
        }
    }
}
