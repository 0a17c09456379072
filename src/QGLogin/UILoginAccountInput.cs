/*
 * QGLogin component that keeps the text input at child 1 in _txt after the base build. Its text
 * can be read or set through that field.
 */
namespace QGLogin
{
    public partial class UILoginAccountInput : FairyGUI.GComponent
    {
        public FairyGUI.GTextInput _txt;
        public const string URL = "ui://dv0yoegar69tf";
        
        public static UILoginAccountInput CreateInstance()
        {
            return (UILoginAccountInput)FairyGUI.UIPackage.CreateObject("QGLogin", "LoginAccountInput");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._txt = (FairyGUI.GTextInput)this.GetChildAt(1);
        }
    }
}
