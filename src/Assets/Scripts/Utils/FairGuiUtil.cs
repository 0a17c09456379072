/*
 * Builds a FairyGUI panel at run time: LoadUI makes a new GameObject with a UIPanel set for
 * world-space rendering, batching, sorting order 1 and default hit testing, then creates the UI.
 */
using UnityEngine;
using FairyGUI;

namespace Assets.Scripts.Utils
{
    class FairGuiUtil
    {
        /// <summary>
        /// 加载fairyui预制体
        /// </summary>
        public static GameObject LoadUI(string packageName, string componentName)
        {
            GameObject panel = new GameObject();
            UIPanel uIPanel = panel.AddComponent<UIPanel>();
            uIPanel.packageName = packageName;
            uIPanel.componentName = componentName;
            uIPanel.container.renderMode = RenderMode.WorldSpace;
            uIPanel.container.fairyBatching = true;
            uIPanel.SetSortingOrder(1, true);
            uIPanel.SetHitTestMode(HitTestMode.Default);
            uIPanel.CreateUI();
            return panel;
        }
    }
}
