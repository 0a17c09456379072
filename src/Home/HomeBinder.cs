/*
 * Registers the Home package's custom classes with FairyGUI's object factory, so that creating one
 * of these items yields the matching subclass. BindAll must run before those items are created, or
 * the casts in their CreateInstance methods fail.
 */
namespace Home
{
    public class HomeBinder
    {
        public HomeBinder()
        {
        }
        
        public static void BindAll()
        {
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://wn1ox73nfrxmmfe", typeof(UILogoBar));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://wn1ox73nqcbbmgh", typeof(UIUnReadLabel));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://wn1ox73ntfwx0", typeof(UIHomeView));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://wn1ox73ntfwx1", typeof(UIHomeItem));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://wn1ox73ntfwx3", typeof(UIHomeItemContent));
        }
    }
}
