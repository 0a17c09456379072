/*
 * Fills one home list cell from the HomeBean at the same index in homeView.List. It sets the title
 * and icon and an unread badge. The badge is hidden at zero or below and capped above 99, so 150
 * shows "99+" and 7 shows "7".
 */
using FairyGUI;

namespace Assets.Scripts.App.Module.Home
{
  public class HomeItem
  {
    internal static void ItemRenderer(HomeView homeView, int index, GObject item)
    {
      var cmp = item as global::Home.UIHomeItem;
      var itemBean = homeView.List[index];
      cmp._content._txtTitle.text = itemBean.Title;
      cmp._content._typeIcon.url = itemBean.TypeIcon;
      if (itemBean.UnreadCount > 0)
      {
        cmp._unReadLabel.visible       = true;
        if (itemBean.UnreadCount > 99)
        {
          cmp._unReadLabel._txt.text = @"99+";
        }
        else
        {
          cmp._unReadLabel._txt.text = itemBean.UnreadCount.ToString();
        }
      }
      else
      {
        cmp._unReadLabel.visible = false;
      }

      // List cells are reused, so old handlers are cleared first; without this, one click would
      // also run the actions of entries rendered earlier in this cell.
      cmp.onClick.Clear();
      cmp.onClick.Add((context) =>
      {
        itemBean.Action.Invoke();
      });


    }
  }
}
