/*
 * Turns off the camera's TBOrbit, DragRecognizer and PinchRecognizer components while a click or
 * touch is over a UI element, and turns them back on when it is over the scene. That lets UI
 * controls be dragged without orbiting or zooming the camera.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SliderMoveMent : MonoBehaviour
{
    public Transform camera;      //场景相机
    private bool isTouch = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            // Any touch that is not ended or canceled sets isTouch, which then lets the check
            // below run.
            if (touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
            {
                isTouch = true;
            }
        }
        if (Input.GetMouseButtonDown(0) || isTouch == true)
        {
            if (EventSystem.current.IsPointerOverGameObject())
            {
                //点击是在UI上，禁用轨道摄影机
                camera.GetComponent<TBOrbit>().enabled = false;
                camera.GetComponent<DragRecognizer>().enabled = false;
                camera.GetComponent<PinchRecognizer>().enabled = false;
            }
            else if (!EventSystem.current.IsPointerOverGameObject())
            {
                // Here the pointer is over the scene, so orbit, drag and pinch control come back
                // on.
                camera.GetComponent<TBOrbit>().enabled = true;
                camera.GetComponent<DragRecognizer>().enabled = true;
                camera.GetComponent<PinchRecognizer>().enabled = true;
            }
        }
    }
}
