/*
 * QGHome component that keeps an icon loader at child 1 and a title text field at child 2 once the
 * base build has run. Child 0 is not kept, and reordering the layout breaks the casts.
 */
namespace QGHome
{
    public partial class UIHomeItemContent : FairyGUI.GComponent
    {
        public FairyGUI.GLoader _typeIcon;
        public FairyGUI.GTextField _txtTitle;
        public const string URL = "ui://dbil2rqdr69t3";
        
        public static UIHomeItemContent CreateInstance()
        {
            return (UIHomeItemContent)FairyGUI.UIPackage.CreateObject("QGHome", "HomeItemContent");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._typeIcon = (FairyGUI.GLoader)this.GetChildAt(1);
            this._txtTitle = (FairyGUI.GTextField)this.GetChildAt(2);
        }
    }
}
