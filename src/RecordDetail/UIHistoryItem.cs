/*
 * Row wrapper for the RecordDetail package's HistoryItem. It exposes six text fields for send
 * time, sender, receiver and receive time, plus two fields named _n and _n_2, all fetched by fixed
 * child index after construction.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace RecordDetail
{
      public class UIHistoryItem : GComponent
      {
            public GTextField _txtSendTime;
            public GTextField _n;
            public GTextField _txtSender;
            public GTextField _n_2;
            public GTextField _txtReceiver;
            public GTextField _txtReceiveTime;
            public const string URL = "ui://h7fwkgikqcbb3";

            public static UIHistoryItem CreateInstance()
            {
                  return (UIHistoryItem)UIPackage.CreateObject("RecordDetail", "HistoryItem");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Child 0 is skipped. Indices 1 to 6 must all be text fields, and any change to
                  // their order changes which field gets which text.
                  _txtSendTime = (GTextField)GetChildAt(1);
                  _n = (GTextField)GetChildAt(2);
                  _txtSender = (GTextField)GetChildAt(3);
                  _n_2 = (GTextField)GetChildAt(4);
                  _txtReceiver = (GTextField)GetChildAt(5);
                  _txtReceiveTime = (GTextField)GetChildAt(6);
            }
      }
}
