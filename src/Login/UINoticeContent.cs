/*
 * Login component holding the notice text, with child 0 kept as a text field in _txtContent after
 * the base build creates it.
 */
namespace Login
{
    public partial class UINoticeContent : FairyGUI.GComponent
    {
        public FairyGUI.GTextField _txtContent;
        public const string URL = "ui://qzl922smytxv1c";
        
        public static UINoticeContent CreateInstance()
        {
            return (UINoticeContent)FairyGUI.UIPackage.CreateObject("Login", "NoticeContent");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._txtContent = (FairyGUI.GTextField)this.GetChildAt(0);
        }
    }
}
