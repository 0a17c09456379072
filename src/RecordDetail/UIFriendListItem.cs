/*
 * Row wrapper for the RecordDetail package's FriendListItem, with a username text and an unread
 * badge. It has the same layout as the Record class of this name but is registered under its own
 * URL.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace RecordDetail
{
      public class UIFriendListItem : GComponent
      {
            public GTextField _txtUsername;
            public UIUnReadLabel _unReadLabel;
            public const string URL = "ui://h7fwkgikqcbb1";

            public static UIFriendListItem CreateInstance()
            {
                  return (UIFriendListItem)UIPackage.CreateObject("RecordDetail", "FriendListItem");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Index 2 must be bound to the RecordDetail UIUnReadLabel, not the Record one.
                  _txtUsername = (GTextField)GetChildAt(1);
                  _unReadLabel = (UIUnReadLabel)GetChildAt(2);
            }
      }
}
