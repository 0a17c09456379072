/*
 * Home package component that keeps an icon loader at child 1 and a title text field at child 2
 * after the base build. Child 0 is not kept, and reordering the children in the layout breaks the
 * casts.
 */
namespace Home
{
    public partial class UIHomeItemContent : FairyGUI.GComponent
    {
        public FairyGUI.GLoader _typeIcon;
        public FairyGUI.GTextField _txtTitle;
        public const string URL = "ui://wn1ox73ntfwx3";
        
        public static UIHomeItemContent CreateInstance()
        {
            return (UIHomeItemContent)FairyGUI.UIPackage.CreateObject("Home", "HomeItemContent");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._typeIcon = (FairyGUI.GLoader)this.GetChildAt(1);
            this._txtTitle = (FairyGUI.GTextField)this.GetChildAt(2);
        }
    }
}
