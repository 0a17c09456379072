/*
 * Main Home view that keeps the list, the logo bar, a text field and six buttons after the base
 * build. All of them are read by child index, so the package layout must keep that order.
 */
namespace Home
{
    public partial class UIHomeView : FairyGUI.GComponent
    {
        public FairyGUI.GList _list;
        public UILogoBar _logoBar;
        public FairyGUI.GTextField _txtBanben;
        public FairyGUI.GButton _btnContect;
        public FairyGUI.GButton _btnFind;
        public FairyGUI.GButton _btnHome;
        public FairyGUI.GButton _btnMy;
        public FairyGUI.GButton _btnClearCache;
        public const string URL = "ui://wn1ox73ntfwx0";
        
        public static UIHomeView CreateInstance()
        {
            return (UIHomeView)FairyGUI.UIPackage.CreateObject("Home", "HomeView");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Child 0 is not kept in any field.
            this._list = (FairyGUI.GList)this.GetChildAt(1);
            this._logoBar = (UILogoBar)this.GetChildAt(2);
            this._txtBanben = (FairyGUI.GTextField)this.GetChildAt(3);
            this._btnContect = (FairyGUI.GButton)this.GetChildAt(4);
            this._btnFind = (FairyGUI.GButton)this.GetChildAt(5);
            this._btnHome = (FairyGUI.GButton)this.GetChildAt(6);
            this._btnMy = (FairyGUI.GButton)this.GetChildAt(7);
            // Index 8 is skipped, so the clear-cache button is child 9 rather than the next index
            // after _btnMy.
            this._btnClearCache = (FairyGUI.GButton)this.GetChildAt(9);
        }
    }
}
