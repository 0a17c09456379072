/*
 * Registers the three HomeTmp package classes with FairyGUI's factory. BindAll must run before
 * those items are created, so that the package returns these subclasses.
 */
namespace HomeTmp
{
    public class HomeTmpBinder
    {
        public HomeTmpBinder()
        {
        }
        
        public static void BindAll()
        {
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hyil0g8t9ecgv", typeof(UIHouseTmpView));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hyil0g8tqcbbmg6", typeof(UITitleCom));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hyil0g8tqcbbmg7", typeof(UIHouseItem));
        }
    }
}
