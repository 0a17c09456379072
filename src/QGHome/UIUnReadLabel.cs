/*
 * QGHome component whose only kept part is the text field at child 1, set after the base build.
 * Child 0 is left unexposed.
 */
namespace QGHome
{
    public partial class UIUnReadLabel : FairyGUI.GComponent
    {
        public FairyGUI.GTextField _txt;
        public const string URL = "ui://dbil2rqdr69t4";
        
        public static UIUnReadLabel CreateInstance()
        {
            return (UIUnReadLabel)FairyGUI.UIPackage.CreateObject("QGHome", "UnReadLabel");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._txt = (FairyGUI.GTextField)this.GetChildAt(1);
        }
    }
}
