using FairyGUI;

namespace Customer
{
      /// <summary>
      /// Registers the Customer package components with the factory, so CreateObject returns these
      /// subclasses instead of plain GComponents.
      /// </summary>
      public class CustomerBinder
      {
            public CustomerBinder()
            {
            }

            /// <summary>
            /// Call this before any Customer object is created.
            /// </summary>
            public static void BindAll()
            {
                  UIObjectFactory.SetPackageItemExtension(UICustomerView.URL, typeof(UICustomerView));
                  UIObjectFactory.SetPackageItemExtension(UICustomerItem.URL, typeof(UICustomerItem));
                  UIObjectFactory.SetPackageItemExtension(UIButtonItem.URL, typeof(UIButtonItem));
                  UIObjectFactory.SetPackageItemExtension(UITitleCom.URL, typeof(UITitleCom));
            }
      }
}
