/*
 * Title bar wrapper for the Record package. It caches a controller, a back button and a title
 * text. RecordDetail has a separate, identically shaped class under another URL.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Record
{
      public class UITitleCom : GComponent
      {
            public Controller _titleCtr;
            public GButton _btnBack;
            public GTextField _txtTitle;
            public const string URL = "ui://zc6k90muqcbb0";

            public static UITitleCom CreateInstance()
            {
                  return (UITitleCom)UIPackage.CreateObject("Record", "TitleCom");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Children 0 and 1 are not exposed. The back button and title sit at indices 2
                  // and 3.
                  _titleCtr = GetControllerAt(0);
                  _btnBack = (GButton)GetChildAt(2);
                  _txtTitle = (GTextField)GetChildAt(3);
            }
      }
}
