/*
 * Sends each pointer click on this object to the CCMapItemView component on the same GameObject.
 * That component must be present, or the call fails.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapImportMgr : MonoBehaviour, IPointerClickHandler
{
    void Start()
    {
        
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        SingleClick();
    }
    public void SingleClick()
    {
        GameObject obj = gameObject;
        CCMapItemView CCMapItemView = obj.GetComponent<CCMapItemView>();
        CCMapItemView.onSelectedPanelClicked();
    }
}
