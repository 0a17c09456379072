/*
 * HomeTmp list entry that keeps an image loader at child 1 and a button at child 2 once the base
 * build has created them. Child 0 is not kept.
 */
namespace HomeTmp
{
    public partial class UIHouseItem : FairyGUI.GComponent
    {
        public FairyGUI.GLoader _img;
        public FairyGUI.GButton _btnUse;
        public const string URL = "ui://hyil0g8tqcbbmg7";
        
        public static UIHouseItem CreateInstance()
        {
            return (UIHouseItem)FairyGUI.UIPackage.CreateObject("HomeTmp", "HouseItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this._img = (FairyGUI.GLoader)this.GetChildAt(1);
            this._btnUse = (FairyGUI.GButton)this.GetChildAt(2);
        }
    }
}
