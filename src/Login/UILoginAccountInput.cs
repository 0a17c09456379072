/*
 * Login component whose text input sits at child 1 and is kept in _txt after the base build
 * creates it. The entered text can be read or set through that field.
 */
namespace Login
{
    public partial class UILoginAccountInput : FairyGUI.GComponent
    {
        public FairyGUI.GTextInput _txt;
        public const string URL = "ui://qzl922smlbwp3";
        
        public static UILoginAccountInput CreateInstance()
        {
            return (UILoginAccountInput)FairyGUI.UIPackage.CreateObject("Login", "LoginAccountInput");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._txt = (FairyGUI.GTextInput)this.GetChildAt(1);
        }
    }
}
