/*
 * Row wrapper for the Record package's RecordItem. It exposes an image loader, the name,
 * creation-time and source texts, a more button and the unread badge, all fetched by fixed child
 * index once the base class has built the component.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Record
{
      public class UIRecordItem : GComponent
      {
            public GLoader _imgHouse;
            public GTextField _txtName;
            public GTextField _txtCreateTime;
            public GButton _btnMore;
            public GTextField _txtFrom;
            public UIUnReadLabel _unReadLabel;
            public const string URL = "ui://zc6k90mukauci";

            public static UIRecordItem CreateInstance()
            {
                  return (UIRecordItem)UIPackage.CreateObject("Record", "RecordItem");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Indices 0 and 5 are skipped. A layout change that shifts children makes these
                  // casts fail or bind the wrong field.
                  _imgHouse = (GLoader)GetChildAt(1);
                  _txtName = (GTextField)GetChildAt(2);
                  _txtCreateTime = (GTextField)GetChildAt(3);
                  _btnMore = (GButton)GetChildAt(4);
                  _txtFrom = (GTextField)GetChildAt(6);
                  // The badge must be bound to the Record UIUnReadLabel before this item is
                  // created.
                  _unReadLabel = (UIUnReadLabel)GetChildAt(7);
            }
      }
}
