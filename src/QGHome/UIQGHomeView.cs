/*
 * Main QGHome view that keeps the list at child 1, the logo bar at 2, a settings button at 3, a
 * text field at 4 and four buttons at 5 to 8, all after the base build. Child 0 is not kept.
 */
namespace QGHome
{
    public partial class UIQGHomeView : FairyGUI.GComponent
    {
        public FairyGUI.GList _list;
        public UILogoBar _logoBar;
        public FairyGUI.GButton _btnSetting;
        public FairyGUI.GTextField _txtBanben;
        public FairyGUI.GButton _btnContect;
        public FairyGUI.GButton _btnFind;
        public FairyGUI.GButton _btnHome;
        public FairyGUI.GButton _btnMy;
        public const string URL = "ui://dbil2rqdr69t0";
        
        public static UIQGHomeView CreateInstance()
        {
            return (UIQGHomeView)FairyGUI.UIPackage.CreateObject("QGHome", "QGHomeView");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._list = (FairyGUI.GList)this.GetChildAt(1);
            // This is QGHome's own UILogoBar, so the QGHome binder must have registered it before
            // the view is created.
            this._logoBar = (UILogoBar)this.GetChildAt(2);
            this._btnSetting = (FairyGUI.GButton)this.GetChildAt(3);
            this._txtBanben = (FairyGUI.GTextField)this.GetChildAt(4);
            this._btnContect = (FairyGUI.GButton)this.GetChildAt(5);
            this._btnFind = (FairyGUI.GButton)this.GetChildAt(6);
            this._btnHome = (FairyGUI.GButton)this.GetChildAt(7);
            this._btnMy = (FairyGUI.GButton)this.GetChildAt(8);
        }
    }
}
