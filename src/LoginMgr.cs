/*
 * Flips TargetObject like a card when the left mouse button is double-clicked, swapping
 * InputObject and SpaceObject at the halfway point. openFlag records which face is showing once
 * the flip has finished.
 */
using UnityEngine;

using DG.Tweening;

public class LoginMgr : MonoBehaviour
{
	public GameObject TargetObject = null;
	public GameObject InputObject = null;
	public GameObject SpaceObject = null;
	private bool openFlag = false;
	private float t1 = 0.0f;
	private float t2 = 0.0f;
	void Start ()
	{
		SpaceObject.SetActive (false);
	}

	void Update ()
	{        
		if (Input.GetMouseButtonDown (0)) {
			t2 = Time.realtimeSinceStartup;
			// t1 is the previous press time. Presses at 5.00 s and 5.15 s differ by 0.15, under
			// 0.2, so the panel flips. t1 updates on every press, so a third quick press counts as
			// another double click.
			if (t2 - t1 < 0.2) {
				if (!openFlag) {
					// The first half turns to 90 degrees over 1 s, where the panel is edge-on; the
					// panels swap there, and the second half finishes at 180. openFlag changes
					// only when the second tween completes, so a double click mid-flip starts
					// another tween in the same direction.
					TargetObject.GetComponent<RectTransform> ().DOLocalRotate (new Vector3 (0, 90, 0), 1).SetEase (Ease.InCirc).OnComplete (() => {
						InputObject.SetActive(false);
						SpaceObject.SetActive (true);
						TargetObject.GetComponent<RectTransform> ().DOLocalRotate (new Vector3 (0, 180, 0), 1).SetEase (Ease.OutCirc).OnComplete (() => {
							openFlag = true;
						});
					});
				} else {
					TargetObject.GetComponent<RectTransform> ().DOLocalRotate (new Vector3 (0, 90, 0), 1).SetEase (Ease.InCirc).OnComplete (() => {
						InputObject.SetActive(true);
						SpaceObject.SetActive (false);
						TargetObject.GetComponent<RectTransform> ().DOLocalRotate (new Vector3 (0, 0, 0), 1).SetEase (Ease.OutCirc).OnComplete (() => {
							openFlag = false;
						});
					});
				}
			}
			t1 = t2;
		}
	}
}
