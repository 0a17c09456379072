using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Customer
{
      /// <summary>
      /// Title bar for the Customer package: a state controller, a back button and the title text.
      /// </summary>
      public class UITitleCom : GComponent
      {
            public Controller _titleCtr;
            public GButton _btnBack;
            public GTextField _txtTitle;
            public const string URL = "ui://k3cu5tm0c0v3";

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  _titleCtr = GetControllerAt(0);
                  // Indexes 0 and 1 are unbound.
                  _btnBack = (GButton)GetChildAt(2);
                  _txtTitle = (GTextField)GetChildAt(3);
            }
      }
}
