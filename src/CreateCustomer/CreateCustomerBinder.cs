using FairyGUI;

namespace CreateCustomer
{
      /// <summary>
      /// Registers the CreateCustomer package components with the factory, so CreateObject returns
      /// these subclasses instead of plain GComponents.
      /// </summary>
      public class CreateCustomerBinder
      {
            public CreateCustomerBinder()
            {
            }

            /// <summary>
            /// Call this before any CreateCustomer object is created.
            /// </summary>
            public static void BindAll()
            {
                  UIObjectFactory.SetPackageItemExtension(UICreateCustomerView.URL, typeof(UICreateCustomerView));
                  UIObjectFactory.SetPackageItemExtension(UITitleCom.URL, typeof(UITitleCom));
            }
      }
}
