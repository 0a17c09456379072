using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Customer
{
      /// <summary>
      /// The clickable part of a customer row: number, name, phone and address as text inputs,
      /// which the list makes read-only.
      /// </summary>
      public class UIButtonItem : GButton
      {
            public GTextInput _txtNum;
            public GTextInput _txtName;
            public GTextInput _txtTel;
            public GTextInput _txtAddress;
            public const string URL = "ui://k3cu5tm0c0v2";

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Child 0 is the unbound background.
                  _txtNum = (GTextInput)GetChildAt(1);
                  _txtName = (GTextInput)GetChildAt(2);
                  _txtTel = (GTextInput)GetChildAt(3);
                  _txtAddress = (GTextInput)GetChildAt(4);
            }
      }
}
