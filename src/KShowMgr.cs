/*
 * Makes the attached Button clickable only on Android, on an iPhone player or in the Windows
 * editor, and disables it on every other platform.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using BestHTTP;

public class KShowMgr : MonoBehaviour
{
	void Start ()
	{
		Button button = this.GetComponent<Button> ();
		if (Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.WindowsEditor) {
			button.interactable = true;
		}
		else {
			button.interactable = false;
		}
	}

	void Update ()
	{
	}

}
