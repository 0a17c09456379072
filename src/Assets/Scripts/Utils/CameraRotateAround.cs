/*
 * Turns the camera into an orbit camera around target. It adds or fetches a TBOrbit component on
 * Start, with pitch floored at 0. Enabling or disabling this component switches the orbit and
 * gesture components on the same object on or off to match.
 */
using Sabresaurus.SabreCSG;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public class CameraRotateAround : MonoBehaviour {
        public Transform target;
        void Start () {
            var tbOrbit = gameObject.AddOrGetComponent<TBOrbit>();
            tbOrbit.target = target;
            tbOrbit.minPitch = 0;
        }
        public void OnDisable()
        {
            EnableCameraOpeartion(false);
        }
        void OnEnable()
        {
            EnableCameraOpeartion(true);
        }
        /// <summary>
        /// Each component is switched only if present. On the first OnEnable, which runs before
        /// Start, TBOrbit may not exist yet.
        /// </summary>
        void EnableCameraOpeartion(bool b)
        {
            if (GetComponent<TBOrbit>() != null)
                GetComponent<TBOrbit>().enabled = b;
            if (GetComponent<DragRecognizer>() != null)
                GetComponent<DragRecognizer>().enabled = b;
            if (GetComponent<PinchRecognizer>() != null)
                GetComponent<PinchRecognizer>().enabled = b;
            if (GetComponent<DragRecognizer>() != null)
                GetComponent<DragRecognizer>().enabled = b;
        }
    }
}
