using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Common
{
      /// <summary>
      /// Fatal error screen: the message in a scrolling text, confirm and help buttons.
      /// </summary>
      public class UIExceptionView : GComponent
      {
            public UIScrollText _scrollText;
            public GButton _btnConfirm;
            public GButton _btnHelp;
            public const string URL = "ui://cm0n7pkgc0v0";

            public static UIExceptionView CreateInstance()
            {
                  return (UIExceptionView)UIPackage.CreateObject("Common", "ExceptionView");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Child 0 is the unbound background.
                  _scrollText = (UIScrollText)GetChildAt(1);
                  _btnConfirm = (GButton)GetChildAt(2);
                  _btnHelp = (GButton)GetChildAt(3);
            }
      }
}
