/*
 * A picker for the product series. Init loads the item prefab, finds the Panel/Group container and
 * subscribes to the open button. Each click on that button shows the window and builds one
 * labelled button per series under the group, but only when series data exists and its list is not
 * empty. Picking an item does three things: it writes that series' mullion and leaf widths into
 * VirtualSunHouseHelper, asks the center view to reload, and hides the window.
 */
using UnityEngine;
using UniRx;
using UnityEngine.UI;
using Assets.Comm.Scripts;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCSHProductSeriousView : View {

        //窗体对象
        public GameObject selfGameObject= null;

        public Button productSeriousBtn;
        GameObject group;
        int current;
        Object ProductSeriousItemPrefab;
        AsyncGameObjectSingleton asyncGameObjectSingleton;

        public void Init()
        {
            asyncGameObjectSingleton = AsyncGameObjectSingleton.GetInstance();
            ProductSeriousItemPrefab = Resources.Load("Prefab/ProductSeriesItem", typeof(GameObject));
            group = selfGameObject.transform.Find("Panel/Group").gameObject;
            productSeriousBtn.OnClickAsObservable().Subscribe(_ =>
            {
                // Both checks turn an open click with no series data into a no-op, so the window
                // stays hidden.
                if (SunHouseHelper.ProductSerious == null) return;
                if (SunHouseHelper.ProductSerious.ProductSeriousList.Count <= 0) return;

                this.selfGameObject.SetActive(true);
                // This runs on the group before the new items are instantiated under it, each time
                // the window is opened.
                asyncGameObjectSingleton.DestroyObject(group);
                SunHouseHelper.ProductSerious.ProductSeriousList.ForEach(item =>
                {
                    GameObject itemObject = Object.Instantiate(ProductSeriousItemPrefab) as GameObject;
                    itemObject.transform.SetParent(group.transform);
                    itemObject.GetComponentInChildren<Text>().text = item.Name;
                    itemObject.GetComponent<Button>().OnClickAsObservable().Subscribe(__ =>
                    {
                        // float.Parse throws on text that is not a number. That stops the handler
                        // before the reload and the hiding, and a failing leaf width leaves the
                        // mullion width already changed.
                        VirtualSunHouseHelper.MullionWidthM = float.Parse(item.MullionWidthM);
                        VirtualSunHouseHelper.LeafWidthM = float.Parse(item.LeafWidthM);
                        VirtualSunHouseHelper.CCCenterView.ReLoadProductSerious();
                        this.selfGameObject.SetActive(false);
                    });
                });
            });
        }
    }
}
