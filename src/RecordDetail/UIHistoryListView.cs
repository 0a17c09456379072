/*
 * Wraps the RecordDetail package's HistoryListView, exposing its list and title text.
 * UIRecordDetailView holds one as a child.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace RecordDetail
{
      public class UIHistoryListView : GComponent
      {
            public GList _listHistories;
            public GTextField _txtTitle;
            public const string URL = "ui://h7fwkgikqcbb4";

            public static UIHistoryListView CreateInstance()
            {
                  return (UIHistoryListView)UIPackage.CreateObject("RecordDetail", "HistoryListView");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Index 0 is not exposed. The list sits at 1 and the title at 2.
                  _listHistories = (GList)GetChildAt(1);
                  _txtTitle = (GTextField)GetChildAt(2);
            }
      }
}
