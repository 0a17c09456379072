/*
 * Login scroll bar subclass that keeps the graph at child 1 and the grip button at child 2 after
 * the base scroll-bar build. Child 0 is not kept.
 */
namespace Login
{
    public partial class UIScrollPageBar : FairyGUI.GScrollBar
    {
        public FairyGUI.GGraph _bar;
        public FairyGUI.GButton _grip;
        public const string URL = "ui://qzl922smeblty";
        
        public static UIScrollPageBar CreateInstance()
        {
            return (UIScrollPageBar)FairyGUI.UIPackage.CreateObject("Login", "ScrollPageBar");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._bar = (FairyGUI.GGraph)this.GetChildAt(1);
            this._grip = (FairyGUI.GButton)this.GetChildAt(2);
        }
    }
}
