/*
 * Home package logo bar that keeps controller 0 and the loaders at children 1 to 3 once the base
 * build has created them. A caller can then switch the controller's page or set each loader's
 * content.
 */
namespace Home
{
    public partial class UILogoBar : FairyGUI.GComponent
    {
        public FairyGUI.Controller _logoCtr;
        public FairyGUI.GLoader _imgxgr;
        public FairyGUI.GLoader _imgygf;
        public FairyGUI.GLoader _imghzhb;
        public const string URL = "ui://wn1ox73nfrxmmfe";
        
        public static UILogoBar CreateInstance()
        {
            return (UILogoBar)FairyGUI.UIPackage.CreateObject("Home", "LogoBar");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._logoCtr = this.GetControllerAt(0);
            this._imgxgr = (FairyGUI.GLoader)this.GetChildAt(1);
            this._imgygf = (FairyGUI.GLoader)this.GetChildAt(2);
            this._imghzhb = (FairyGUI.GLoader)this.GetChildAt(3);
        }
    }
}
