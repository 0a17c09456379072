/*
 * Rebuilds a list of order items under TargetGroup each time this component is enabled, reading
 * the orders from VirtualCCHelper.MainOrderDB. Awake loads the item prefab once, and OnEnable
 * clears the old children and instantiates one prefab per order, giving each its display number
 * and data. The back button hides mainOrderObject.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using System;
using UnityEngine;
using UnityEngine.UI;
using Zentanex.Unity.Communication.Client;

namespace Assets.Scripts.Views
{
    public class CCMainOrderListView : strange.extensions.mediation.impl.View
    {
        public GameObject mainOrderObject;
        public GameObject TargetGroup;

        private HttpClient httpClient;
        private UnityEngine.Object _itemPrefab;

        public Signal ProjectDataChangedSignal = new Signal();

        // Use this for initialization
        void Awake()
        {
            _itemPrefab = Resources.Load("Prefab/UI/MainOrderItem", typeof(GameObject)) as GameObject;
            httpClient = UnityCommunicationManager.CreateInstance().GetHttpClient();
        }

        private void InitMainOrder()
        {
            // With no order data the method returns before clearing, so the previous children stay
            // on screen.
            if (VirtualCCHelper.MainOrderDB == null)
                return;

            StopAllCoroutines();
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }

            Resources.UnloadUnusedAssets();
            GC.Collect();

            // instantiate prefabs
            int index = 1;
            // Orders are walked from last to first while index counts up. With three orders, the
            // entry at position 2 is shown as number 1 and named Item-2, and position 0 becomes
            // number 3.
            for (int i = VirtualCCHelper.MainOrderDB.LocalMainOrderList.Count - 1; i >= 0; i--)
            {
                GALSARENMainOrderItem mainOrderInfo = VirtualCCHelper.MainOrderDB.LocalMainOrderList[i];

                GameObject newGameObject = Instantiate(_itemPrefab) as GameObject;
                newGameObject.name = "Item-" + i;
                newGameObject.transform.SetParent(TargetGroup.transform);
                newGameObject.transform.localScale = Vector3.one;

                CCMainOrderListItem newItem = newGameObject.GetComponent<CCMainOrderListItem>();
                newItem.initItem(index++, mainOrderInfo);
            }

        }

        public void onBackButtonClicked()
        {
            mainOrderObject.SetActive(false);
        }

        void OnEnable()
        {
            InitMainOrder();
        }
    }
}
