/*
 * Button wrapper for the Record package's ButtonFriendRecord item. After the base button is built,
 * it keeps a reference to the unread badge nested at child index 3.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Record
{
      public class UIButtonFriendRecord : GButton
      {
            public UIUnReadLabel _unReadLabel;
            public const string URL = "ui://zc6k90munxqxmef";

            public static UIButtonFriendRecord CreateInstance()
            {
                  return (UIButtonFriendRecord)UIPackage.CreateObject("Record", "ButtonFriendRecord");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Child 3 must be an item bound to UIUnReadLabel, or this cast fails.
                  _unReadLabel = (UIUnReadLabel)GetChildAt(3);
            }
      }
}
