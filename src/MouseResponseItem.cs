/*
 * Tells single clicks from double clicks of the left mouse button. Register adds a
 * MouseResponseItem to the given object, or to a new one when none is passed, and gives it both
 * callbacks. The component counts presses that are not over FairyGUI elements. 0.3 seconds after
 * the first press it calls the double-click callback if exactly two presses were counted, or the
 * click callback otherwise.
 */
using Assets.Scripts.Comm;
using FairyGUI;
using System;
using System.Collections;
using UnityEngine;

public class MouseResponseManager 
{

    public MouseResponseManager() { }

    public static GameObject Register(GameObject objectItem, Action clickCallback, Action doubleCallback) {
        if (objectItem == null) {
            objectItem = new GameObject { name= "MouseResponseItem" };
        }
        var comp = objectItem.AddComponent<MouseResponseItem>();
        comp.Init(clickCallback, doubleCallback);
       return objectItem;
    }

}

public class MouseResponseItem : MonoBehaviour {

    Action clickCallback ;
    Action doubleCallback ;

    bool _doubleClick = false; // 双击事件
    int _clickCount = 0; // 计数器

    public MouseResponseItem() {
        
    }

    /// <summary>
    /// Both callbacks must be non-null, because they are invoked without a check.
    /// </summary>
    public void Init(Action clickCallback , Action doubleCallback) {
        this.clickCallback = clickCallback;
        this.doubleCallback = doubleCallback;
    }

    void Update() {
        if (Input.GetMouseButtonDown(0))
        {
            // Presses over FairyGUI UI are ignored and not counted.
            if (Stage.isTouchOnUI) return;

            _clickCount++;
            // Only the first press starts the timer; later presses inside the 0.3-second window
            // only raise the count.
            if (_clickCount < 2)
            {
                StartCoroutine(CaculateResult());
            }
        }
    }
    IEnumerator CaculateResult()
    {
        yield return new WaitForSeconds(0.3f);
        // Three or more presses in the window count as one click, because only a count of exactly
        // 2 selects the double-click callback.
        if (_clickCount == 2)
        {
            doubleCallback.Invoke();
        }
        else
        {
            clickCallback.Invoke();
        }
        // Resetting the count lets the next press open a new window.
        _clickCount = 0;
    }
}
