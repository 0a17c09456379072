/*
 * QGHome logo bar that keeps controller 0, loaders at children 1 and 3, and an image at child 2.
 * Because child 2 is a GImage, it cannot be given new content by URL the way the two loaders can.
 */
namespace QGHome
{
    public partial class UILogoBar : FairyGUI.GComponent
    {
        public FairyGUI.Controller _logoCtr;
        public FairyGUI.GLoader _imgxgr;
        public FairyGUI.GImage _imgygf;
        public FairyGUI.GLoader _imghzhb;
        public const string URL = "ui://dbil2rqdr69t5";
        
        public static UILogoBar CreateInstance()
        {
            return (UILogoBar)FairyGUI.UIPackage.CreateObject("QGHome", "LogoBar");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._logoCtr = this.GetControllerAt(0);
            this._imgxgr = (FairyGUI.GLoader)this.GetChildAt(1);
            this._imgygf = (FairyGUI.GImage)this.GetChildAt(2);
            this._imghzhb = (FairyGUI.GLoader)this.GetChildAt(3);
        }
    }
}
