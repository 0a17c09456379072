/*
 * Button in the Home package that keeps its content component at child 0 and its unread label at
 * child 1 once the base build has run. Both casts need the Home binder to have registered those
 * classes first.
 */
namespace Home
{
    public partial class UIHomeItem : FairyGUI.GButton
    {
        public UIHomeItemContent _content;
        public UIUnReadLabel _unReadLabel;
        public const string URL = "ui://wn1ox73ntfwx1";
        
        public static UIHomeItem CreateInstance()
        {
            return (UIHomeItem)FairyGUI.UIPackage.CreateObject("Home", "HomeItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._content = (UIHomeItemContent)this.GetChildAt(0);
            this._unReadLabel = (UIUnReadLabel)this.GetChildAt(1);
        }
    }
}
