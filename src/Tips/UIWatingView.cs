/*
 * Wraps the Tips package's WatingView. It exposes the content text at child 0 and the first
 * transition, kept under the field name _actionWating.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Tips
{
      public class UIWatingView : GComponent
      {
            public GTextField _txtContent;
            public Transition _actionWating;
            public const string URL = "ui://cg72ofkeea7z1";

            public static UIWatingView CreateInstance()
            {
                  return (UIWatingView)UIPackage.CreateObject("Tips", "WatingView");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Child 0 must be a text field, and the component must define at least one
                  // transition.
                  _txtContent = (GTextField)GetChildAt(0);
                  _actionWating = GetTransitionAt(0);
            }
      }
}
