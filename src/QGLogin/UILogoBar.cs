/*
 * Wraps the LogoBar item of the QGLogin package. CreateInstance asks the package to build the
 * item, and FairyGUI then calls ConstructFromXML, which caches the first controller and three
 * image children as typed fields.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace QGLogin
{
      public class UILogoBar : GComponent
      {
            public Controller _logoCtr;
            public GLoader _imgxgr;
            public GImage _imgygf;
            public GLoader _imghzhb;
            public const string URL = "ui://dv0yoegar69t6";

            public static UILogoBar CreateInstance()
            {
                  return (UILogoBar)UIPackage.CreateObject("QGLogin", "LogoBar");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // These fields are set only here, after base.ConstructFromXML has created the
                  // children. Child 0 is left out, and reordering children in the layout breaks
                  // the casts below.
                  _logoCtr = GetControllerAt(0);
                  _imgxgr = (GLoader)GetChildAt(1);
                  _imgygf = (GImage)GetChildAt(2);
                  _imghzhb = (GLoader)GetChildAt(3);
            }
      }
}
