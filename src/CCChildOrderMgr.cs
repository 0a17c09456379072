/*
 * Builds the list of child order rows for one main order. InitCC stores the main order id and the
 * key/value items, removes the old rows under ContentTarget, and creates one ChildOrderItem prefab
 * per item, passing a running number, the main id, the item's key and its value. DoClose destroys
 * the whole panel.
 */
using System.Collections.Generic;
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;

public class CCChildOrderMgr : MonoBehaviour
{
    List<RtnJsonItem> childGroupList;

    UnityEngine.Object childOrderItemPrefab;
    string mainID;

    public GameObject ContentTarget;

    void Awake()
    {
        childOrderItemPrefab = Resources.Load("Prefab/UI/ChildOrderItem", typeof(GameObject));
    }

    public void InitCC(string _mainID, List<RtnJsonItem> list )
    {
        mainID = _mainID;
        childGroupList = list;

        InitChildOrderItem();
    }

    void InitChildOrderItem()
    {
        if (childGroupList == null)
        {
            return;
        }

        // Destroy takes effect at the end of the frame, so counting down keeps each GetChild index
        // valid during this loop.
        for (int i = ContentTarget.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(ContentTarget.transform.GetChild(i).gameObject);

        }

        int index = 1;
        childGroupList.ForEach(x => 
        {
            GameObject newGo = Instantiate(childOrderItemPrefab) as GameObject;
            newGo.transform.SetParent(ContentTarget.transform);
            CCChildOrderItem item = newGo.GetComponent<CCChildOrderItem>();
            if (item != null)
            {
                // index++ passes the value and then increments it, so rows are numbered 1, 2, 3 in
                // list order.
                item.Init(index++, mainID, x.key, x.value);
            }
        });
    }

    public void DoClose()
    {
        Destroy(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
