/*
 * Wraps the Record package's RecordView screen. It holds the title bar, three record lists, label
 * and value texts for the total, own, sub and friend counts, three tab-style buttons, friend and
 * distributor lists, and a year combo box. CreateInstance builds it through the package.
 * ConstructFromXML binds every field by fixed index, so it depends on RecordBinder having
 * registered UITitleCom, UIButtonSubRecord and UIButtonFriendRecord first.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Record
{
      public class UIRecordView : GComponent
      {
            public Controller _listCtrl;
            public UITitleCom _titleCom;
            public GList _listMyRecords;
            public GTextField _labelTotalCount;
            public GTextField _txtTotalCount;
            public GTextField _labelMyCount;
            public GTextField _txtMyCount;
            public GTextField _labelSubCount;
            public GTextField _txtSubCount;
            public GTextField _labelFriendCount;
            public GTextField _txtFriendCount;
            public GList _listDistributorRecords;
            public GList _listFriendRecords;
            public GButton _btnMyRecord;
            public UIButtonSubRecord _btnDistributorRecord;
            public UIButtonFriendRecord _btnFriendRecord;
            public GList _listFriend;
            public GList _listDistributors;
            public GComboBox _yearSelect;
            public GTextField _yearLabel;
            public const string URL = "ui://zc6k90mukauch";

            public static UIRecordView CreateInstance()
            {
                  return (UIRecordView)UIPackage.CreateObject("Record", "RecordView");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // The only controller in use is the first one. It is fetched separately from the
                  // children.
                  _listCtrl = GetControllerAt(0);
                  // Child 0 is the title bar. Indices 1 and 2 are not exposed.
                  _titleCom = (UITitleCom)GetChildAt(0);
                  _listMyRecords = (GList)GetChildAt(3);
                  _labelTotalCount = (GTextField)GetChildAt(4);
                  _txtTotalCount = (GTextField)GetChildAt(5);
                  _labelMyCount = (GTextField)GetChildAt(6);
                  _txtMyCount = (GTextField)GetChildAt(7);
                  // Indices 8, 11, 14 and 21 are skipped. Every later index here assumes those
                  // gaps stay in place.
                  _labelSubCount = (GTextField)GetChildAt(9);
                  _txtSubCount = (GTextField)GetChildAt(10);
                  _labelFriendCount = (GTextField)GetChildAt(12);
                  _txtFriendCount = (GTextField)GetChildAt(13);
                  _listDistributorRecords = (GList)GetChildAt(15);
                  _listFriendRecords = (GList)GetChildAt(16);
                  _btnMyRecord = (GButton)GetChildAt(17);
                  // The sub and friend buttons must be created as their wrapper types so that
                  // their unread badges are reachable.
                  _btnDistributorRecord = (UIButtonSubRecord)GetChildAt(18);
                  _btnFriendRecord = (UIButtonFriendRecord)GetChildAt(19);
                  _listFriend = (GList)GetChildAt(20);
                  _listDistributors = (GList)GetChildAt(22);
                  // This cast fails unless child 23 is a combo box in the layout.
                  _yearSelect = (GComboBox)GetChildAt(23);
                  _yearLabel = (GTextField)GetChildAt(24);
            }
      }
}
