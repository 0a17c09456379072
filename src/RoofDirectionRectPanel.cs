/*
 * Loads the RoofDirectionPanel prefab from Resources, instantiates it and returns the
 * RoofDirectionRectPanel component found on the new instance's root object.
 */
using FairyGUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RoofDirectionRectPanel : MonoBehaviour
{
    public UIPanel uiPanel;

    public static RoofDirectionRectPanel Create()
    {
        var targetObj = Resources.Load("Prefab/RoofDirectionPanel") as GameObject;
        var originObj = Instantiate(targetObj);

        // Only the root is searched, so the prefab root must carry this component.
        return originObj.GetComponent<RoofDirectionRectPanel>();
    }

    EventCallback1 eventCallbackd0;
    EventCallback1 eventCallbackd1;
    EventCallback1 eventCallbackd2;
    EventCallback1 eventCallbackd3;
    public void Awake()
    {
       
    }
}
