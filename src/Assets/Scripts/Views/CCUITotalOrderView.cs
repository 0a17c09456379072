/*
 * Shows one row per file in VirtualCCHelper.OrderFolderPath, filled from the matching entry in the
 * local order list. Awake loads the row prefab. Init wires the close button and collapses the
 * panel so it starts hidden. LoadOrder clears and rebuilds all rows each time it is called.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

namespace Assets.Scripts.Views
{
    public class CCUITotalOrderView : strange.extensions.mediation.impl.View
    {
        private Object orderPrefab;

        public GameObject CloseObj;

        public GameObject Background;

        public GameObject OrderGroupObj;

        private void Awake()
        {
            orderPrefab = Resources.Load("Prefab/UI/OrderItem", typeof(GameObject));
        }

        internal void Init()
        {
            var pButton = CloseObj.GetComponent<Button>();
            pButton.onClick.AddListener(()=> 
            {
                DoClose();
            });

            var pRectTransform = GetComponent<RectTransform>();
            // Shrinking to a near-zero scale over 0.02 s and then deactivating hides the panel
            // right after setup. DoClose uses the same shrink over 0.2 s and also hides
            // Background.
            pRectTransform.DOScale(Vector3.one * 0.001f, 0.02f)
                .OnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
        }

        private void DoClose()
        {
            var pRectTransform = GetComponent<RectTransform>();
            pRectTransform.DOScale(Vector3.one * 0.001f, 0.2f)
                .OnComplete(() =>
                {
                    Background.SetActive(false);
                    gameObject.SetActive(false);
                });
        }

        internal void LoadOrder()
        {
            // Destroy is deferred to the end of the frame, so old rows still count as children
            // during this call. Walking down from the last index visits each old row once.
            for (int i = OrderGroupObj.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(OrderGroupObj.transform.GetChild(i).gameObject);
            }

            DirectoryInfo folder = new DirectoryInfo(VirtualCCHelper.OrderFolderPath);
            int id = 0;
            foreach (FileInfo file in folder.GetFiles())
            {
                GameObject objItem = Instantiate(orderPrefab) as GameObject;
                objItem.name = "Item-" + id;
                objItem.transform.SetParent(OrderGroupObj.transform);
                // SetParent keeps world scale by default, so the local scale is reset to one to
                // keep the prefab's size under the group.
                objItem.transform.localScale = Vector3.one;

                // If several orders share the file name, the last one wins. If none match, the row
                // keeps the prefab's default texts.
                GALSARENOrderInfo orderInfo = null;
                foreach (var item in VirtualCCHelper.OrderDB.LocalOrderList)
                {
                    if (item.OrderName == file.Name)
                    {
                        orderInfo = item;
                    }
                }

                if (orderInfo != null)
                {
                    // Only direct children of the row are searched, matched by exact GameObject
                    // name.
                    foreach (Transform item in objItem.transform)
                    {
                        if (item.gameObject.name == "ID")
                        {
                            item.GetComponent<Text>().text = id.ToString();
                        }
                        else if (item.gameObject.name == "FileName")
                        {
                            item.GetComponent<Text>().text = orderInfo.OrderName;
                        }
                        else if (item.gameObject.name == "Time")
                        {
                            item.GetComponent<Text>().text = orderInfo.OrderTime;
                        }
                        else if (item.gameObject.name == "Status")
                        {
                            item.GetComponent<Text>().text = VirtualCCHelper.GetDescriptionByName<CCOrderStatus>(orderInfo.OrderStatus);
                        }
                    }
                }

                // Incremented for every file, matched or not, so the shown ID is the file's
                // position in the GetFiles result.
                id++;
            }
        }
    }
}
