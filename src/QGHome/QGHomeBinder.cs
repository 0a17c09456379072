/*
 * Registers the five QGHome package classes with FairyGUI's factory, with each type name resolving
 * to the QGHome namespace. BindAll must run before those items are created, or their casts fail.
 */
namespace QGHome
{
    public class QGHomeBinder
    {
        public QGHomeBinder()
        {
        }
        
        public static void BindAll()
        {
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dbil2rqdr69t0", typeof(UIQGHomeView));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dbil2rqdr69t2", typeof(UIHomeItem));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dbil2rqdr69t3", typeof(UIHomeItemContent));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dbil2rqdr69t4", typeof(UIUnReadLabel));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dbil2rqdr69t5", typeof(UILogoBar));
        }
    }
}
