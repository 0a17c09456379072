/*
 * Title bar wrapper for the RecordDetail package. It caches a controller, a back button and a
 * title text, with the same layout as the Record version but its own URL.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace RecordDetail
{
      public class UITitleCom : GComponent
      {
            public Controller _titleCtr;
            public GButton _btnBack;
            public GTextField _txtTitle;
            public const string URL = "ui://h7fwkgikytxvmg3";

            public static UITitleCom CreateInstance()
            {
                  return (UITitleCom)UIPackage.CreateObject("RecordDetail", "TitleCom");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Children 0 and 1 are skipped. The back button is at 2 and the title at 3.
                  _titleCtr = GetControllerAt(0);
                  _btnBack = (GButton)GetChildAt(2);
                  _txtTitle = (GTextField)GetChildAt(3);
            }
      }
}
