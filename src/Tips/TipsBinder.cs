/*
 * Maps each Tips package item URL to its wrapper class, so FairyGUI builds those classes when
 * items are created. BindAll must run before any Tips item is instantiated, because each
 * CreateInstance casts to its wrapper.
 */
using FairyGUI;

namespace Tips
{
      public class TipsBinder
      {
            public TipsBinder()
            {
            }

            public static void BindAll()
            {
                  UIObjectFactory.SetPackageItemExtension(UIQRCodeView.URL, typeof(UIQRCodeView));
                  UIObjectFactory.SetPackageItemExtension(UITipsView.URL, typeof(UITipsView));
                  UIObjectFactory.SetPackageItemExtension(UIWatingView.URL, typeof(UIWatingView));
                  // UICommonDialog is bound as well, so UIDialogView can cast its child 0 to that
                  // type.
                  UIObjectFactory.SetPackageItemExtension(UICommonDialog.URL, typeof(UICommonDialog));
                  UIObjectFactory.SetPackageItemExtension(UIDialogView.URL, typeof(UIDialogView));
                  UIObjectFactory.SetPackageItemExtension(UIConsoleView.URL, typeof(UIConsoleView));
                  UIObjectFactory.SetPackageItemExtension(UIConsoleItem.URL, typeof(UIConsoleItem));
                  UIObjectFactory.SetPackageItemExtension(UIMsgView.URL, typeof(UIMsgView));
            }
      }
}
