/*
 * Wraps the Tips package's DialogView. It exposes the embedded common dialog and the view's first
 * transition, named _showaction.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Tips
{
      public class UIDialogView : GComponent
      {
            public UICommonDialog _dialog;
            public Transition _showaction;
            public const string URL = "ui://cg72ofkeg56n6";

            public static UIDialogView CreateInstance()
            {
                  return (UIDialogView)UIPackage.CreateObject("Tips", "DialogView");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // The cast fails unless UICommonDialog was registered before this view is
                  // created.
                  _dialog = (UICommonDialog)GetChildAt(0);
                  _showaction = GetTransitionAt(0);
            }
      }
}
