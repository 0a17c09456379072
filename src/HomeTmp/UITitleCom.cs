/*
 * Title bar in the HomeTmp package that keeps controller 0, a back button at child 2 and a title
 * text field at child 3. All are looked up after the base build creates them, and children 0 and 1
 * stay unexposed.
 */
namespace HomeTmp
{
    public partial class UITitleCom : FairyGUI.GComponent
    {
        public FairyGUI.Controller _titleCtr;
        public FairyGUI.GButton _btnBack;
        public FairyGUI.GTextField _txtTitle;
        public const string URL = "ui://hyil0g8tqcbbmg6";
        
        public static UITitleCom CreateInstance()
        {
            return (UITitleCom)FairyGUI.UIPackage.CreateObject("HomeTmp", "TitleCom");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._titleCtr = this.GetControllerAt(0);
            this._btnBack = (FairyGUI.GButton)this.GetChildAt(2);
            this._txtTitle = (FairyGUI.GTextField)this.GetChildAt(3);
        }
    }
}
