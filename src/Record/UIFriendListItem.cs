/*
 * Row wrapper for the Record package's FriendListItem, exposing the username text and the unread
 * badge. RecordDetail has its own class with the same name and a different URL, and each binder
 * registers only its own.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Record
{
      public class UIFriendListItem : GComponent
      {
            public GTextField _txtUsername;
            public UIUnReadLabel _unReadLabel;
            public const string URL = "ui://zc6k90munp3umer";

            public static UIFriendListItem CreateInstance()
            {
                  return (UIFriendListItem)UIPackage.CreateObject("Record", "FriendListItem");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Child 0 is not exposed. Index 2 must be the Record UIUnReadLabel.
                  _txtUsername = (GTextField)GetChildAt(1);
                  _unReadLabel = (UIUnReadLabel)GetChildAt(2);
            }
      }
}
