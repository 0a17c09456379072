/*
 * Row wrapper for the Tips package's ConsoleItem, exposing its content text and detail button at
 * child indices 0 and 1.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Tips
{
      public class UIConsoleItem : GComponent
      {
            public GTextField _txtContent;
            public GButton _btnDetail;
            public const string URL = "ui://cg72ofkentahf";

            public static UIConsoleItem CreateInstance()
            {
                  return (UIConsoleItem)UIPackage.CreateObject("Tips", "ConsoleItem");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Both casts assume the first two children keep this order and type.
                  _txtContent = (GTextField)GetChildAt(0);
                  _btnDetail = (GButton)GetChildAt(1);
            }
      }
}
