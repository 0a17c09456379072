/*
 * Builds the create-or-edit customer form. After the base class builds the children from XML,
 * ConstructFromXML binds them to fields by child index, so the field order must match the child
 * order in the package layout. CreateInstance goes through UIPackage.CreateObject, so its cast
 * only holds once CreateCustomerBinder.BindAll has registered this type.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CreateCustomer
{
      /// <summary>
      /// Create or edit a customer: name, phone, province and city boxes, address and save.
      /// </summary>
      public class UICreateCustomerView : GComponent
      {
            public UITitleCom _titleCom;
            public GTextInput _txtName;
            public GTextInput _txtTel;
            public GComboBox _boxSheng;
            public GComboBox _boxShi;
            public GTextInput _txtAddress;
            public GButton _btnSave;
            public const string URL = "ui://k3cu5tm1c0v0";

            public static UICreateCustomerView CreateInstance()
            {
                  return (UICreateCustomerView)UIPackage.CreateObject("CreateCustomer", "CreateCustomerView");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Child 0 is the unbound background.
                  _titleCom = (UITitleCom)GetChildAt(1);
                  // Each cast throws InvalidCastException if the child at that index has another
                  // type, so reordering the children in the layout breaks construction.
                  _txtName = (GTextInput)GetChildAt(2);
                  _txtTel = (GTextInput)GetChildAt(3);
                  _boxSheng = (GComboBox)GetChildAt(4);
                  _boxShi = (GComboBox)GetChildAt(5);
                  _txtAddress = (GTextInput)GetChildAt(6);
                  _btnSave = (GButton)GetChildAt(7);
            }
      }
}
