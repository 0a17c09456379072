/*
 * Wraps the Tips package's ConsoleView, exposing the list and close button at child indices 0 and
 * 1.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Tips
{
      public class UIConsoleView : GComponent
      {
            public GList _list;
            public GButton _btnClose;
            public const string URL = "ui://cg72ofkentahe";

            public static UIConsoleView CreateInstance()
            {
                  return (UIConsoleView)UIPackage.CreateObject("Tips", "ConsoleView");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // The list must stay first and the close button second for these casts to
                  // succeed.
                  _list = (GList)GetChildAt(0);
                  _btnClose = (GButton)GetChildAt(1);
            }
      }
}
