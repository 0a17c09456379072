/*
 * Left-list row for one project category. initItem stores the project, and the item button and the
 * delete button each raise an event carrying it to TelviMexsMgrView's handlers. The list code also
 * calls onItemButtonClicked directly to preselect a row, so initItem must run first or the events
 * carry null. Both events are skipped silently when nothing is subscribed.
 */
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;

public class TelviMexLeftMgrItemView : MonoBehaviour {

    public delegate void ItemButtonEventHandler(GALSARENProjectCategoryInfo projectCategoryInfo);
    public event ItemButtonEventHandler onItemButton;

    public delegate void DeleteButtonEventHandler(GALSARENProjectCategoryInfo projectCategoryInfo);
    public event DeleteButtonEventHandler onDeleteButton;

    public GameObject itemButtonGameObject;
    public GameObject orderInfoGameObject;

    private GALSARENProjectCategoryInfo _projectCategoryInfo;

    void OnEnable() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void onItemButtonClicked() {
        if (onItemButton != null) {
            onItemButton(_projectCategoryInfo);
        }
    }

    public void initItem(GALSARENProjectCategoryInfo projectCategoryInfo) {
        _projectCategoryInfo = projectCategoryInfo;
    }

    public void onDeleteButtonClicked() {
        if (onDeleteButton != null) {
            onDeleteButton(_projectCategoryInfo);
        }
    }
}
