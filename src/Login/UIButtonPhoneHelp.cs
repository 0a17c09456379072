/*
 * Login button that keeps controller 1, not controller 0, in _conTrol and holds no child
 * references. The button needs at least two controllers, or the index lookup fails.
 */
namespace Login
{
    public partial class UIButtonPhoneHelp : FairyGUI.GButton
    {
        public FairyGUI.Controller _conTrol;
        public const string URL = "ui://qzl922smytxv1e";
        
        public static UIButtonPhoneHelp CreateInstance()
        {
            return (UIButtonPhoneHelp)FairyGUI.UIPackage.CreateObject("Login", "ButtonPhoneHelp");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._conTrol = this.GetControllerAt(1);
        }
    }
}
