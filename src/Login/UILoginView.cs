/*
 * Login view that keeps the graphs at children 0 and 1 in _none and _changeServer. Both casts
 * require those children to be GGraph objects in the package layout.
 */
namespace Login
{
    public partial class UILoginView : FairyGUI.GComponent
    {
        public FairyGUI.GGraph _none;
        public FairyGUI.GGraph _changeServer;
        public const string URL = "ui://qzl922smlbwp5";
        
        public static UILoginView CreateInstance()
        {
            return (UILoginView)FairyGUI.UIPackage.CreateObject("Login", "LoginView");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._none = (FairyGUI.GGraph)this.GetChildAt(0);
            this._changeServer = (FairyGUI.GGraph)this.GetChildAt(1);
        }
    }
}
