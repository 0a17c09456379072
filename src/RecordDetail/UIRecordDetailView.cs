/*
 * Wraps the RecordDetail package's RecordDetailView screen. It has a type controller, the title
 * bar, a house image, a creation-time text, an editable name input, a set of action buttons, a
 * customer item, and embedded friend-list and send-history views. All are bound by fixed index, so
 * RecordDetailBinder must have registered UITitleCom, UICustomerItem, UIFriendListView and
 * UIHistoryListView first.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace RecordDetail
{
      public class UIRecordDetailView : GComponent
      {
            public Controller _typeCtr;
            public UITitleCom _titleCom;
            public GLoader _imgHouse;
            public GTextField _txtCreateTime;
            public GTextInput _txtName;
            public GButton _btnCopy;
            public GButton _btnBaobiao;
            public GButton _btnRename;
            public GButton _btnSelect;
            public GButton _btnClear;
            public GButton _btnDel;
            public UICustomerItem _itemCustomer;
            public GButton _btnShareWeb;
            public GButton _btnSend;
            public UIFriendListView _firendList;
            public UIHistoryListView _sendHistoryView;
            public const string URL = "ui://h7fwkgikf0gjmg4";

            public static UIRecordDetailView CreateInstance()
            {
                  return (UIRecordDetailView)UIPackage.CreateObject("RecordDetail", "RecordDetailView");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Only the first controller is used. Controllers are indexed separately from
                  // children.
                  _typeCtr = GetControllerAt(0);
                  _titleCom = (UITitleCom)GetChildAt(0);
                  _imgHouse = (GLoader)GetChildAt(1);
                  _txtCreateTime = (GTextField)GetChildAt(2);
                  // The name is an editable input, not a plain text field. Child 3 is skipped.
                  _txtName = (GTextInput)GetChildAt(4);
                  _btnCopy = (GButton)GetChildAt(5);
                  _btnBaobiao = (GButton)GetChildAt(6);
                  _btnRename = (GButton)GetChildAt(7);
                  // Indices 8, 11 and 12 are not exposed. Later indices assume those gaps stay in
                  // place.
                  _btnSelect = (GButton)GetChildAt(9);
                  _btnClear = (GButton)GetChildAt(10);
                  _btnDel = (GButton)GetChildAt(13);
                  _itemCustomer = (UICustomerItem)GetChildAt(14);
                  _btnShareWeb = (GButton)GetChildAt(15);
                  _btnSend = (GButton)GetChildAt(16);
                  // The embedded views at 17 and 18 must be created as their wrapper types for
                  // these casts to succeed.
                  _firendList = (UIFriendListView)GetChildAt(17);
                  _sendHistoryView = (UIHistoryListView)GetChildAt(18);
            }
      }
}
