/*
 * Login page item whose only kept child is the loader at index 0, stored in _adImg once the base
 * build has created it.
 */
namespace Login
{
    public partial class UIScrollPageItem : FairyGUI.GComponent
    {
        public FairyGUI.GLoader _adImg;
        public const string URL = "ui://qzl922smebltz";
        
        public static UIScrollPageItem CreateInstance()
        {
            return (UIScrollPageItem)FairyGUI.UIPackage.CreateObject("Login", "ScrollPageItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._adImg = (FairyGUI.GLoader)this.GetChildAt(0);
        }
    }
}
