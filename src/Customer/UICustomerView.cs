using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Customer
{
      /// <summary>
      /// Customer list screen: title bar, the list of customers and the add button.
      /// </summary>
      public class UICustomerView : GComponent
      {
            public UITitleCom _titleCom;
            public GList _list;
            public GButton _btnAdd;
            public const string URL = "ui://k3cu5tm0c0v0";

            public static UICustomerView CreateInstance()
            {
                  return (UICustomerView)UIPackage.CreateObject("Customer", "CustomerView");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Child 0 is the unbound background.
                  _titleCom = (UITitleCom)GetChildAt(1);
                  _list = (GList)GetChildAt(2);
                  _btnAdd = (GButton)GetChildAt(3);
            }
      }
}
