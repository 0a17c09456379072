/*
 * Shows one image at a time from pathList in ContractImage, with a "current/total" counter, and
 * overlays the image named by name when that image is available. currentStep is the shared cursor.
 * InitConfirm resets it to the first path, and OnPreConfirm and OnNextConfirm move it with
 * wraparound. OnEnable redraws whatever it points to. DoSignature and CloseConfirm switch or
 * destroy the panels held in the static VirtualCCHelper fields.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using Assets.Scripts.Comm;
using DG.Tweening;

public class ConfirmationsMgr : MonoBehaviour
{
	//信息
	public string name = string.Empty;
	public List<string> pathList = new List<string> ();

	//显示控件
	public Image ContractImage;
	public Image NameImage;
	public GameObject NameGameObject;
	public Text stepInfoText;


	private int currentStep;
	private AsyncImageDownload asyncImageDownload = null;
	private string stepInfo = "{0}/{1}";

	/// <summary>
	/// Returns empty when the list is null or the cursor is out of range; addConfirmation treats
	/// empty as nothing to show.
	/// </summary>
	public string GetCurrentPath ()
	{
		if (pathList == null) {
			return string.Empty;
		}
		if (currentStep >= 0 && currentStep < pathList.Count) {
			return pathList [currentStep];
		}
		return string.Empty;
	}

	public void OnEnable ()
	{
		// The download helper is fetched on the first enable; addConfirmation depends on it being
		// set.
		if (asyncImageDownload == null) {
			asyncImageDownload = AsyncImageDownload.GetInstance ();
		}
		addConfirmation (GetCurrentPath ());
	}

	public void CloseConfirm ()
	{//关闭当前窗口ConfirmationsGUI
		VirtualCCHelper.ConfirmGUI = null;
		Destroy (this.gameObject);
	}

	public void DoSignature ()
	{
		VirtualCCHelper.SignatureGUI.SetActive (true);
		VirtualCCHelper.MainGUI.SetActive (false);
		VirtualCCHelper.ConfirmGUI.SetActive (false);
	}

	public void InitConfirm ()
	{
		// With an empty list it returns at once, leaving the cursor and the panel visibility
		// unchanged.
		if (pathList.Count <= 0) {
			return;
		}

		currentStep = 0;

		addConfirmation (pathList.FirstOrDefault ());

		VirtualCCHelper.SignatureGUI.SetActive (false);
		VirtualCCHelper.MainGUI.SetActive (true);
		VirtualCCHelper.ConfirmGUI.SetActive (true);
	}

	public void OnPreConfirm ()
	{
		// Wraps backwards: with 3 paths, step 0 becomes -1 and then 2. The list must be non-empty,
		// because with no paths the index becomes -1.
		currentStep--;
		if (currentStep < 0) {
			currentStep = pathList.Count - 1;
		}
		addConfirmation (pathList [currentStep]);
	}

	public void OnNextConfirm ()
	{
		currentStep++;
		if (currentStep > pathList.Count - 1) {
			currentStep = 0;
		}
		addConfirmation (pathList [currentStep]);
	}

	private void addConfirmation (string path)
	{
		// The overlay is hidden first so an earlier signature image does not stay visible when
		// name is empty or its image is unavailable.
		NameGameObject.SetActive (false);

		if (path == string.Empty) {
			return;
		}

		// For example, step 0 of 3 paths shows "1/3".
		stepInfoText.text = string.Format (stepInfo, currentStep + 1, pathList.Count);
		asyncImageDownload.SetAsyncImage (path, ContractImage);

		//电子合同加前缀（电子签名之后的处理）；
		if (name != string.Empty && asyncImageDownload.CheckImage (name)) {
			NameGameObject.SetActive (true);//显示签名容器CONTENT
			asyncImageDownload.SetAsyncImage (name, NameImage);
		}
	}
}
