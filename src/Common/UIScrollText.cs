/*
 * Binds the component's first child, once the base class has built the component from its package
 * XML, to _txtContent as the text shown in the scrolling panel.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Common
{
      /// <summary>
      /// A scrolling panel holding one text field.
      /// </summary>
      public class UIScrollText : GComponent
      {
            public GTextField _txtContent;
            public const string URL = "ui://cm0n7pkgc0v1";

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  _txtContent = (GTextField)GetChildAt(0);
            }
      }
}
