/*
 * Login password component whose text input at child 1 is kept in _txt once the base build has
 * run. Child 0 is not kept.
 */
namespace Login
{
    public partial class UILoginPwdInput : FairyGUI.GComponent
    {
        public FairyGUI.GTextInput _txt;
        public const string URL = "ui://qzl922smlbwp4";
        
        public static UILoginPwdInput CreateInstance()
        {
            return (UILoginPwdInput)FairyGUI.UIPackage.CreateObject("Login", "LoginPwdInput");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._txt = (FairyGUI.GTextInput)this.GetChildAt(1);
        }
    }
}
