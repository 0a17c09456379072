/*
 * Data for one home list entry: the title, the icon URL, the unread count shown as a badge, and
 * the action run on click.
 */
using System;
using Assets.Scripts.App.Core;

namespace Assets.Scripts.App.Module.Home
{
  class HomeBean
  {
    public string Title { get; set; }
    public string TypeIcon { get; set; }
    private int unreadCount;
    public Action Action { get; set; }

    public int UnreadCount
    {
      get { return unreadCount; }
      set { unreadCount = value; }
    }
  }
}
