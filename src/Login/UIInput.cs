/*
 * Login input that is itself a label and keeps a second label at child 1 in _input. Child 0 is not
 * kept.
 */
namespace Login
{
    public partial class UIInput : FairyGUI.GLabel
    {
        public FairyGUI.GLabel _input;
        public const string URL = "ui://qzl922smg5kjo";
        
        public static UIInput CreateInstance()
        {
            return (UIInput)FairyGUI.UIPackage.CreateObject("Login", "Input");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._input = (FairyGUI.GLabel)this.GetChildAt(1);
        }
    }
}
