/*
 * Button wrapper for the Record package's ButtonSubRecord item. It has the same shape as the
 * friend-record button: the unread badge sits at child index 3.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Record
{
      public class UIButtonSubRecord : GButton
      {
            public UIUnReadLabel _unReadLabel;
            public const string URL = "ui://zc6k90munxqxmeg";

            public static UIButtonSubRecord CreateInstance()
            {
                  return (UIButtonSubRecord)UIPackage.CreateObject("Record", "ButtonSubRecord");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Children 0 to 2 are not exposed. The cast relies on UIUnReadLabel being bound
                  // first.
                  _unReadLabel = (UIUnReadLabel)GetChildAt(3);
            }
      }
}
