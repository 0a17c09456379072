/*
 * Wraps the Tips package's CommonDialog. It exposes a button-state controller, the content text,
 * and confirm and cancel buttons. UIDialogView holds one as its first child.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Tips
{
      public class UICommonDialog : GComponent
      {
            public Controller _btnCtr;
            public GTextField _txtContent;
            public GButton _btnConfirm;
            public GButton _btnCancel;
            public const string URL = "ui://cg72ofkeg56n4";

            public static UICommonDialog CreateInstance()
            {
                  return (UICommonDialog)UIPackage.CreateObject("Tips", "CommonDialog");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  _btnCtr = GetControllerAt(0);
                  // Children 0 and 1 are not exposed. The text and buttons sit at indices 2 to 4.
                  _txtContent = (GTextField)GetChildAt(2);
                  _btnConfirm = (GButton)GetChildAt(3);
                  _btnCancel = (GButton)GetChildAt(4);
            }
      }
}
