using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Customer
{
      /// <summary>
      /// One customer row: the info button (picks the customer), delete and modify.
      /// </summary>
      public class UICustomerItem : GButton
      {
            public UIButtonItem _btnItem;
            public GButton _btnDelete;
            public GButton _btnModify;
            public const string URL = "ui://k3cu5tm0c0v1";

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  _btnItem = (UIButtonItem)GetChildAt(0);
                  _btnDelete = (GButton)GetChildAt(1);
                  _btnModify = (GButton)GetChildAt(2);
            }
      }
}
