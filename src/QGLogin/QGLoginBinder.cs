/*
 * Registers the five QGLogin package classes with FairyGUI's factory, including the view and the
 * logo bar. BindAll must run before those items are created, so that CreateObject returns these
 * subclasses and the casts succeed.
 */
namespace QGLogin
{
    public class QGLoginBinder
    {
        public QGLoginBinder()
        {
        }
        
        public static void BindAll()
        {
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dv0yoegar69t0", typeof(UIQGLoginView));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dv0yoegar69t6", typeof(UILogoBar));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dv0yoegar69t9", typeof(UIBtnChangePwd));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dv0yoegar69td", typeof(UILoginPwdInput));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dv0yoegar69tf", typeof(UILoginAccountInput));
        }
    }
}
