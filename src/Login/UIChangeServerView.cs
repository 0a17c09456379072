/*
 * Login panel that keeps controller 0, two buttons, the group that follows them at child 3, a
 * confirm button and an input at child 5, all after the base build.
 */
namespace Login
{
    public partial class UIChangeServerView : FairyGUI.GComponent
    {
        public FairyGUI.Controller _ctr;
        public FairyGUI.GButton _btnTest;
        public FairyGUI.GButton _btnOfficial;
        public FairyGUI.GGroup _btnGroup;
        public FairyGUI.GButton _btnConfirm;
        public UIInput _input;
        public const string URL = "ui://qzl922smg7lwn";
        
        public static UIChangeServerView CreateInstance()
        {
            return (UIChangeServerView)FairyGUI.UIPackage.CreateObject("Login", "ChangeServerView");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._ctr = this.GetControllerAt(0);
            this._btnTest = (FairyGUI.GButton)this.GetChildAt(1);
            this._btnOfficial = (FairyGUI.GButton)this.GetChildAt(2);
            this._btnGroup = (FairyGUI.GGroup)this.GetChildAt(3);
            this._btnConfirm = (FairyGUI.GButton)this.GetChildAt(4);
            // This cast needs the Login binder to have registered UIInput before the view was
            // created.
            this._input = (UIInput)this.GetChildAt(5);
        }
    }
}
