/*
 * Wraps the Record package's ComboBox1_popup item and keeps only the list at child index 1.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace Record
{
      public class UIComboBox1_popup : GComponent
      {
            public GList _list;
            public const string URL = "ui://zc6k90mukhkmmf5";

            public static UIComboBox1_popup CreateInstance()
            {
                  return (UIComboBox1_popup)UIPackage.CreateObject("Record", "ComboBox1_popup");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Child 0 is skipped. The cast fails if index 1 is not a list.
                  _list = (GList)GetChildAt(1);
            }
      }
}
