/*
 * Wraps the RecordDetail package's FriendListView. It exposes a title text, the friends list, and
 * close and send buttons. UIRecordDetailView embeds this view as a child, so the extension must be
 * bound before that view is created.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace RecordDetail
{
      public class UIFriendListView : GComponent
      {
            public GTextField _txtTitile;
            public GList _listFriends;
            public GButton _btnClose;
            public GButton _btnSendToOriganization;
            public const string URL = "ui://h7fwkgikqcbb2";

            public static UIFriendListView CreateInstance()
            {
                  return (UIFriendListView)UIPackage.CreateObject("RecordDetail", "FriendListView");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Children 0 and 1 are not exposed. Field names are kept as they stand, since
                  // other code refers to them.
                  _txtTitile = (GTextField)GetChildAt(2);
                  _listFriends = (GList)GetChildAt(3);
                  _btnClose = (GButton)GetChildAt(4);
                  _btnSendToOriganization = (GButton)GetChildAt(5);
            }
      }
}
