/*
 * Wraps the Tips package's QRCodeView. It exposes an image loader and the open and share buttons,
 * fetched by child indices 0 to 2 after the base component is built.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Tips
{
      public class UIQRCodeView : GComponent
      {
            public GLoader _img;
            public GButton _btnOpen;
            public GButton _btnShare;
            public const string URL = "ui://cg72ofkebqt7c";

            public static UIQRCodeView CreateInstance()
            {
                  return (UIQRCodeView)UIPackage.CreateObject("Tips", "QRCodeView");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // All three children are cast by position, so their order in the layout must not
                  // change.
                  _img = (GLoader)GetChildAt(0);
                  _btnOpen = (GButton)GetChildAt(1);
                  _btnShare = (GButton)GetChildAt(2);
            }
      }
}
