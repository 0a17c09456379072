/*
 * QGHome button that keeps its content component at child 0 and its unread label at child 1 after
 * the base build. Both casts need the QGHome binder's registrations.
 */
namespace QGHome
{
    public partial class UIHomeItem : FairyGUI.GButton
    {
        public UIHomeItemContent _content;
        public UIUnReadLabel _unReadLabel;
        public const string URL = "ui://dbil2rqdr69t2";
        
        public static UIHomeItem CreateInstance()
        {
            return (UIHomeItem)FairyGUI.UIPackage.CreateObject("QGHome", "HomeItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._content = (UIHomeItemContent)this.GetChildAt(0);
            this._unReadLabel = (UIUnReadLabel)this.GetChildAt(1);
        }
    }
}
