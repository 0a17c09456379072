/*
 * Builds the list of map tiles for the product category currently selected in VirtualCCHelper.
 * RefreshPanel runs as a coroutine started by its mediator. It waits one frame, destroys every
 * tile under TargetGroup, then creates one MapItem prefab for each map in the category whose name
 * matches the shared filter string. Each tile's more-button is wired so that only one operation
 * panel stays open at a time. The folder path, current category and filter string are static state
 * on VirtualCCHelper, written by other views.
 */
using Assets.Scripts.Comm;
using Newtonsoft.Json;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCMapDBView : strange.extensions.mediation.impl.View
    {

        private UnityEngine.Object _itemPrefab;
        public GameObject TargetGroup;
        public Signal LoadSignal = new Signal();

        /// <summary>
        /// The operation panel most recently opened by any tile; opening a different one hides this
        /// one first.
        /// </summary>
        private GameObject curOperationPanel;
        private string file;

        void Awake()
        {
            // Loaded once; RefreshPanel instantiates this prefab for every tile it shows.
            _itemPrefab = Resources.Load("Prefab/UI/MapItem", typeof(GameObject));
        }

        internal void Init()
        {
        }


        internal System.Collections.IEnumerator RefreshPanel()
        {
            yield return null;

            if (VirtualCCHelper.JsonFolderPath == null)
                yield break;

            for (var i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }

            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            if (VirtualCCHelper.currentProductCategory == null)
                yield break;
            int id = 0;
            foreach (GALSARENMapInfo  mapInfo in VirtualCCHelper.currentProductCategory.productList)
            {
                // An empty filter keeps every map; otherwise it is a case-sensitive substring
                // match on MapName, so filter "A" keeps "Area1" but not "area1".
                if ((VirtualCCHelper.filterStr.Length == 0 || mapInfo.MapName.Contains(VirtualCCHelper.filterStr)))
                {
                    GameObject obj = Object.Instantiate(_itemPrefab) as GameObject;
                    // id counts only the tiles actually created, so names run Item-0, Item-1, …
                    // with no gaps for maps the filter dropped.
                    obj.name = "Item-" + id;
                    obj.transform.SetParent(TargetGroup.transform);
                    obj.transform.localScale = Vector3.one;

                    CCMapItemView mapCtrl = obj.GetComponent<CCMapItemView>();
                    mapCtrl.initItem(mapInfo);

                    mapCtrl.onMoreButton += delegate (GameObject operationPanel) {
                        if (curOperationPanel != operationPanel)
                        {
                            if (curOperationPanel != null)
                                curOperationPanel.SetActive(false);
                            curOperationPanel = operationPanel;
                        };
                    };
                    Button _button = obj.GetComponent<Button>();
                    _button.onClick.AddListener(
                        delegate ()
                        {
                            DoClick(_button);
                        }
                    );
                    id++;
                }
            }
        }

        private void DoClick(Button button)
        {
            // Stores the text of the first Text component under the clicked tile.
            file = button.gameObject.GetComponentInChildren<Text>().text;
        }

        string LoadFile(string fullPath)
        {
            FileInfo fi = new FileInfo(fullPath);
            if (!fi.Exists) return "error";
            StreamReader sr = null;
            sr = File.OpenText(fullPath);
            string jsonStr = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            return jsonStr;
        }


    }
}
