/*
 * Moves this object to the point under the mouse when the left button is double-clicked in
 * three-dimensional mode, tweening there over half a second with DOTween.
 */
using Assets.Scripts.Comm;
using Assets.Scripts;
using DG.Tweening;
using UnityEngine;


public class ThreeModeMgr : MonoBehaviour
{

    public Camera cameraTarget;
    private float t1;
    private float t2;
    // Use this for initialization
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        if (VirtualCCHelper.GALSARENShowMode == ShowMode.ThreeDMode && Input.GetMouseButtonDown(0))
        {
            t2 = Time.realtimeSinceStartup;
            // Two presses under 0.2 s apart in real time count as a double click, e.g. presses at
            // 3.00 and 3.15 s. t1 is updated on each press in this mode, so every consecutive pair
            // is timed.
            if (t2 - t1 < 0.2f)
            {

                Ray ray = cameraTarget.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    gameObject.transform.DOMove(hit.point, 0.5f);
                }
            }
            t1 = t2;

        }
    }
}
