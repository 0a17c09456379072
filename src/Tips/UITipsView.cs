/*
 * Wraps the Tips package's TipsView. It exposes the content text at child 0 and the first
 * transition as _actionShow.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Tips
{
      public class UITipsView : GComponent
      {
            public GTextField _txtContent;
            public Transition _actionShow;
            public const string URL = "ui://cg72ofkeea7z0";

            public static UITipsView CreateInstance()
            {
                  return (UITipsView)UIPackage.CreateObject("Tips", "TipsView");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Only one child and one transition are cached. Any others in the component are
                  // reachable only through the base class.
                  _txtContent = (GTextField)GetChildAt(0);
                  _actionShow = GetTransitionAt(0);
            }
      }
}
