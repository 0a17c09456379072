/*
 * Maps each Record package item URL to its wrapper class. After that, FairyGUI builds the wrapper
 * rather than a plain component when the item is created. BindAll must run before any Record item
 * is created, because every CreateInstance in this namespace casts to its wrapper type.
 */
using FairyGUI;

namespace Record
{
      public class RecordBinder
      {
            public RecordBinder()
            {
            }

            public static void BindAll()
            {
                  // Nested wrappers such as the title bar, buttons and unread label are bound as
                  // well, so parent views can cast their children to those types.
                  UIObjectFactory.SetPackageItemExtension(UIRecordView.URL, typeof(UIRecordView));
                  UIObjectFactory.SetPackageItemExtension(UIRecordItem.URL, typeof(UIRecordItem));
                  UIObjectFactory.SetPackageItemExtension(UIComboBox1_popup.URL, typeof(UIComboBox1_popup));
                  UIObjectFactory.SetPackageItemExtension(UIFooter.URL, typeof(UIFooter));
                  UIObjectFactory.SetPackageItemExtension(UIFriendListItem.URL, typeof(UIFriendListItem));
                  UIObjectFactory.SetPackageItemExtension(UIButtonFriendRecord.URL, typeof(UIButtonFriendRecord));
                  UIObjectFactory.SetPackageItemExtension(UIButtonSubRecord.URL, typeof(UIButtonSubRecord));
                  UIObjectFactory.SetPackageItemExtension(UITitleCom.URL, typeof(UITitleCom));
                  UIObjectFactory.SetPackageItemExtension(UIUnReadLabel.URL, typeof(UIUnReadLabel));
            }
      }
}
