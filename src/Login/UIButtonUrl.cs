/*
 * Login button that keeps its child 0 as a text field in _textUrl after the base build. UIHelpView
 * casts one of its children to this type.
 */
namespace Login
{
    public partial class UIButtonUrl : FairyGUI.GButton
    {
        public FairyGUI.GTextField _textUrl;
        public const string URL = "ui://qzl922smytxv1i";
        
        public static UIButtonUrl CreateInstance()
        {
            return (UIButtonUrl)FairyGUI.UIPackage.CreateObject("Login", "ButtonUrl");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._textUrl = (FairyGUI.GTextField)this.GetChildAt(0);
        }
    }
}
