/*
 * Wraps the Record package's Footer item. It keeps the first controller and the first transition
 * rather than any child, and fetches both by index after the base class has built the component.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Record
{
      public class UIFooter : GComponent
      {
            public Controller _c1;
            public Transition _t0;
            public const string URL = "ui://zc6k90muls6o1g";

            public static UIFooter CreateInstance()
            {
                  return (UIFooter)UIPackage.CreateObject("Record", "Footer");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Controllers and transitions have index lists separate from children, so index
                  // 0 here is unrelated to child 0.
                  _c1 = GetControllerAt(0);
                  _t0 = GetTransitionAt(0);
            }
      }
}
