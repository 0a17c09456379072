/*
 * Maps fifteen Login package item URLs to their classes in FairyGUI's object factory. Creating any
 * of those items, directly or as a child of another item, then yields the subclass and runs its
 * ConstructFromXML. BindAll must be called before that package content is created.
 */
namespace Login
{
    public class LoginBinder
    {
        public LoginBinder()
        {
        }

        public static void BindAll()
        {
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smeblty", typeof(UIScrollPageBar));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smebltz", typeof(UIScrollPageItem));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smg5kjo", typeof(UIInput));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smg7lwn", typeof(UIChangeServerView));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smlbwp0", typeof(UIBtnChangePwd));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smlbwp3", typeof(UILoginAccountInput));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smlbwp4", typeof(UILoginPwdInput));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smlbwp5", typeof(UILoginView));
            // UILogoBar here resolves to the class in the Login namespace, not the Home one.
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smytxv13", typeof(UILogoBar));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smytxv16", typeof(UINoticeView));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smytxv1b", typeof(UINoticeCom));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smytxv1c", typeof(UINoticeContent));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smytxv1d", typeof(UIHelpView));
            // Both UIButtonPhoneHelp and UIButtonUrl must be registered, since UIHelpView casts
            // its copy and link buttons to them.
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smytxv1e", typeof(UIButtonPhoneHelp));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://qzl922smytxv1i", typeof(UIButtonUrl));
        }
    }
}
