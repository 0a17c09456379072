/*
 * Settings panel for a port value. On registration its mediator fills the port field and hides the
 * panel. Saving persists the field and applies it, and two tab handlers switch between the data
 * and parameter panels.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using UniRx;
using UnityEngine.SceneManagement;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
	public class CCSunHouseSettingMediator : Mediator
	{
		[CCInject]
		public CCSunHouseSettingView ccSunHouseSettingView { get; set; }
		/// <summary>
		/// Init runs when the mediator registers, so the field holds the current ExportPort before
		/// the panel is first shown.
		/// </summary>
		public override void OnRegister ()
		{
			ccSunHouseSettingView.Init ();
		}

	}

	public class CCSunHouseSettingView : View
	{
		//侧边按钮:
		//数据设置按钮:
		public GameObject dataButtonGameObject;
		//参数设置按钮:
		public GameObject paraButtonGameObject;
		//右侧板子数据设置：
		public GameObject DataSettingPanelGameObject;
		//右侧参数设置：
		public GameObject ParaSettingPanel;
		//端口输入框
		public InputField PortText;

		/// <summary>
		/// Loads the current port into the field, then hides the panel until it is opened.
		/// </summary>
		internal void Init ()
		{
			PortText.text = VirtualCCHelper.ExportPort;
			onBackButtonClicked ();
		}

		public void onBackButtonClicked ()
		{
			gameObject.SetActive (false);
		}

		public void DoSaveBtnClicked ()
		{
			// The text is stored as typed, in PlayerPrefs under "ParaPort" and in ExportPort for
			// the running session.
			PlayerPrefs.SetString ("ParaPort",PortText.text);
			VirtualCCHelper.ExportPort = PortText.text;
			gameObject.SetActive (false);
		}


		public void onDataSettingButtonClicked ()
		{
			dataButtonGameObject.GetComponent<Image> ().color = new Color (254f / 255, 123f / 255, 79f / 255);
			dataButtonGameObject.GetComponentInChildren<Text> ().color = Color.white;
			paraButtonGameObject.GetComponent<Image> ().color = Color.white;
			paraButtonGameObject.GetComponentInChildren<Text> ().color = Color.black;

			DataSettingPanelGameObject.SetActive (true);
			ParaSettingPanel.SetActive (false);
		}

		public void onParaSettingButtonClicked ()
		{
			dataButtonGameObject.GetComponent<Image> ().color = Color.white;
			dataButtonGameObject.GetComponentInChildren<Text> ().color = Color.black;
			paraButtonGameObject.GetComponent<Image> ().color = new Color (254f / 255, 123f / 255, 79f / 255);
			paraButtonGameObject.GetComponentInChildren<Text> ().color = Color.white;

			DataSettingPanelGameObject.SetActive (false);
			ParaSettingPanel.SetActive (true);
		}

	}
}
