/*
 * QGLogin button that keeps its child 0 as a text field in _btnChangePwd. The field is only set
 * after the base build creates that child.
 */
namespace QGLogin
{
    public partial class UIBtnChangePwd : FairyGUI.GButton
    {
        public FairyGUI.GTextField _btnChangePwd;
        public const string URL = "ui://dv0yoegar69t9";
        
        public static UIBtnChangePwd CreateInstance()
        {
            return (UIBtnChangePwd)FairyGUI.UIPackage.CreateObject("QGLogin", "BtnChangePwd");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._btnChangePwd = (FairyGUI.GTextField)this.GetChildAt(0);
        }
    }
}
