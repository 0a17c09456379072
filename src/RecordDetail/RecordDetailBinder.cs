/*
 * Maps each RecordDetail package item URL to its wrapper class. After that, FairyGUI builds these
 * classes when items are created. BindAll must run before any RecordDetail item is instantiated,
 * or the wrapper casts fail.
 */
using FairyGUI;

namespace RecordDetail
{
      public class RecordDetailBinder
      {
            public RecordDetailBinder()
            {
            }

            public static void BindAll()
            {
                  UIObjectFactory.SetPackageItemExtension(UIRecordDetailView.URL, typeof(UIRecordDetailView));
                  // These bind the RecordDetail versions of the friend item, title bar and unread
                  // label. The Record namespace registers its own versions under different URLs.
                  UIObjectFactory.SetPackageItemExtension(UIFriendListItem.URL, typeof(UIFriendListItem));
                  UIObjectFactory.SetPackageItemExtension(UIFriendListView.URL, typeof(UIFriendListView));
                  UIObjectFactory.SetPackageItemExtension(UIHistoryItem.URL, typeof(UIHistoryItem));
                  UIObjectFactory.SetPackageItemExtension(UIHistoryListView.URL, typeof(UIHistoryListView));
                  UIObjectFactory.SetPackageItemExtension(UIUnReadLabel.URL, typeof(UIUnReadLabel));
                  UIObjectFactory.SetPackageItemExtension(UICustomerItem.URL, typeof(UICustomerItem));
                  UIObjectFactory.SetPackageItemExtension(UITitleCom.URL, typeof(UITitleCom));
            }
      }
}
