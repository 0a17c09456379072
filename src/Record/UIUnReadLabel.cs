/*
 * Wraps the Record package's UnReadLabel and exposes its text child. The buttons and rows in this
 * namespace reach it through their _unReadLabel fields.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Record
{
      public class UIUnReadLabel : GComponent
      {
            public GTextField _txt;
            public const string URL = "ui://zc6k90muqflxmf2";

            public static UIUnReadLabel CreateInstance()
            {
                  return (UIUnReadLabel)UIPackage.CreateObject("Record", "UnReadLabel");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Child 0 is skipped. Index 1 must be a text field.
                  _txt = (GTextField)GetChildAt(1);
            }
      }
}
