/*
 * HomeTmp view holding a title component at child 0 and a list at child 1. The title cast needs
 * UITitleCom to be registered by the HomeTmp binder before this view is created.
 */
namespace HomeTmp
{
    public partial class UIHouseTmpView : FairyGUI.GComponent
    {
        public UITitleCom _titleCom;
        public FairyGUI.GList _list;
        public const string URL = "ui://hyil0g8t9ecgv";
        
        public static UIHouseTmpView CreateInstance()
        {
            return (UIHouseTmpView)FairyGUI.UIPackage.CreateObject("HomeTmp", "HouseTmpView");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._titleCom = (UITitleCom)this.GetChildAt(0);
            this._list = (FairyGUI.GList)this.GetChildAt(1);
        }
    }
}
