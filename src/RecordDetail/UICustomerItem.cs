/*
 * Button-based wrapper for the RecordDetail package's CustomerItem. It exposes four label children
 * as number, name, phone and address fields, fetched by index after the base button is built.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace RecordDetail
{
      public class UICustomerItem : GButton
      {
            public GLabel _txtNum;
            public GLabel _txtName;
            public GLabel _txtTel;
            public GLabel _txtAddress;
            public const string URL = "ui://h7fwkgikytxvmfs";

            public static UICustomerItem CreateInstance()
            {
                  return (UICustomerItem)UIPackage.CreateObject("RecordDetail", "CustomerItem");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Children 0 to 3 must all be labels. A text field in any of these slots fails
                  // the cast.
                  _txtNum = (GLabel)GetChildAt(0);
                  _txtName = (GLabel)GetChildAt(1);
                  _txtTel = (GLabel)GetChildAt(2);
                  _txtAddress = (GLabel)GetChildAt(3);
            }
      }
}
