using FairyGUI;

namespace Common
{
      /// <summary>
      /// Registers the Common package components with the factory, so CreateObject returns these
      /// subclasses instead of plain GComponents.
      /// </summary>
      public class CommonBinder
      {
            public CommonBinder()
            {
            }

            /// <summary>
            /// Call this before any Common object is created.
            /// </summary>
            public static void BindAll()
            {
                  UIObjectFactory.SetPackageItemExtension(UIExceptionView.URL, typeof(UIExceptionView));
                  UIObjectFactory.SetPackageItemExtension(UIScrollText.URL, typeof(UIScrollText));
            }
      }
}
