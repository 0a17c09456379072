/*
 * Small Home package component whose only kept part is the text field at child 1, read after the
 * base build. Child 0 stays unexposed.
 */
namespace Home
{
    public partial class UIUnReadLabel : FairyGUI.GComponent
    {
        public FairyGUI.GTextField _txt;
        public const string URL = "ui://wn1ox73nqcbbmgh";
        
        public static UIUnReadLabel CreateInstance()
        {
            return (UIUnReadLabel)FairyGUI.UIPackage.CreateObject("Home", "UnReadLabel");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._txt = (FairyGUI.GTextField)this.GetChildAt(1);
        }
    }
}
