/*
 * Wraps the RecordDetail package's UnReadLabel and exposes its text child. The RecordDetail friend
 * row reaches it through its _unReadLabel field.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace RecordDetail
{
      public class UIUnReadLabel : GComponent
      {
            public GTextField _txt;
            public const string URL = "ui://h7fwkgikqcbb5";

            public static UIUnReadLabel CreateInstance()
            {
                  return (UIUnReadLabel)UIPackage.CreateObject("RecordDetail", "UnReadLabel");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Index 1 must be a text field. Child 0 is not exposed.
                  _txt = (GTextField)GetChildAt(1);
            }
      }
}
