/*
 * Wraps the Tips package's MsgView. It exposes the content text at child 0 and the first
 * transition as _showAction.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Tips
{
      public class UIMsgView : GComponent
      {
            public GTextField _txtContent;
            public Transition _showAction;
            public const string URL = "ui://cg72ofkeox597";

            public static UIMsgView CreateInstance()
            {
                  return (UIMsgView)UIPackage.CreateObject("Tips", "MsgView");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // The transition comes from its own index list, so its index 0 is unrelated to
                  // child 0.
                  _txtContent = (GTextField)GetChildAt(0);
                  _showAction = GetTransitionAt(0);
            }
      }
}
