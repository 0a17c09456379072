/*
 * Drives the 2D/3D display switch, the corner-rotation toggle and the save-and-export flow. Mode
 * changes write VirtualCCHelper.GALSARENShowMode, swap button sprites, toggle the 3D camera, mask
 * and profile objects, raise UpdateBarSignal and then post a delayed EnterMode notification. The
 * corner toggle walks the frame tree from the frame with ID 0, rotating or resetting each corner
 * bar's SideCorner child. Confirming the save dialog switches to 3D and exports through ExportObj.
 * It then writes a JSON .info file of dimension labels and reports the path to an HTTP endpoint on
 * VirtualCCHelper.ExportPort, minimising the window on a 200 reply.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

namespace Assets.Scripts.Views
{
	public class CCShowModeView : View
	{
		public GameObject ThreeDCameraObject;
		public GameObject MaskObject;
		public GameObject TwoObject;
		public GameObject ThreeObject;
		public Sprite TwoUnSelect;
		public Sprite TwoSelect;
		public Sprite ThreeUnSelect;
		public Sprite ThreeSelect;
		Button twoBtn;
		Button threeBtn;
		Image twoImg;
		Image threeImg;
		Camera threeCamera;
		//---------Load corner--------------
		Button cornerBtn;
		public GameObject LoadCorner;
		Image loadCornerImage;
		// Render Profile
		public GameObject LoadProfile;
		public GameObject LoadProfileColor;
		public GameObject ProfileGroup;
		public Sprite LoadCornerSelect;
		public Sprite LoadCornerUnSelect;
		MAINDXFREAD mainDxfRead;

		/// <summary>
		/// Local state of the corner toggle. RefrenshCorner copies it into
		/// VirtualCCHelper.LoadCorner, and every mode change resets it to false.
		/// </summary>
		bool loadCorner;
		//--------------------Dialog控制重置方法----------------------
		public GameObject SaveConfirmObject;
		ResetConfirmManager resetConfirmManager;
		public GameObject root;
		//--------------------Window Operation Control----------------------
		[DllImport("user32.dll")]
		public static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);
		[DllImport("user32.dll", CharSet = CharSet.Ansi)]
		private static extern IntPtr GetForegroundWindow();
        /// <summary>
        /// Win32 nCmdShow values that the minimise and maximise handlers pass to ShowWindow.
        /// </summary>
        private const int SW_SHOWMINIMIZED = 2;
        private const int SW_SHOWMAXIMIZED = 3;
        private const int SW_SHOWRESTORE = 1;

		/// <summary>
		/// Raised through UpdateUI on Init and after every mode switch; what it refreshes is up to
		/// its subscribers.
		/// </summary>
		public Signal UpdateBarSignal = new Signal();
		public CCShowModeView () {
		}

		/// <summary>
		/// The component lookups must come before RefrenshCorner and InitTwoMode, which use
		/// loadCornerImage, the two button Images and threeCamera. The view always starts in 2D
		/// with corners off.
		/// </summary>
		internal void Init () {
			mainDxfRead = ProfileGroup.GetComponent<MAINDXFREAD>();
			twoBtn = this.TwoObject.GetComponent<Button>();
			threeBtn = this.ThreeObject.GetComponent<Button>();
			cornerBtn = this.LoadCorner.GetComponent<Button>();
			if (null != twoBtn) {
				twoBtn.onClick.AddListener(DoTwoMode);
			}
			if (null != threeBtn) {
				threeBtn.onClick.AddListener(DoThreeMode);
			}
			if (null != cornerBtn) {
				cornerBtn.onClick.AddListener(DoLoadCorner);
			}
			twoImg = TwoObject.GetComponent<Image>();
			threeImg = ThreeObject.GetComponent<Image>();
			threeCamera = ThreeDCameraObject.GetComponent<Camera>();
			if (null == loadCornerImage) {
				loadCornerImage = LoadCorner.GetComponent<Image>();
			}

			loadCorner = false;
			RefrenshCorner();
			InitTwoMode();
		}

		/// <summary>
		/// Ignored if already in 3D. Turning corners off first resets every SideCorner rotation,
		/// and the 3D camera is activated with depth 2 so it renders above lower-depth cameras.
		/// </summary>
		private void DoThreeMode () {
			if (VirtualCCHelper.GALSARENShowMode == ShowMode.ThreeDMode) {
				return;
			}
			loadCorner = false;
			RefrenshCorner();
			twoImg.sprite = TwoUnSelect;
			threeImg.sprite = ThreeSelect;
			VirtualCCHelper.GALSARENShowMode = ShowMode.ThreeDMode;
			ThreeDCameraObject.SetActive(true);
			threeCamera.depth = 2;
			//light  
			RenderSettings.reflectionIntensity = 0.85f;
			MaskObject.SetActive(true);
			LoadProfile.SetActive(true);
            LoadCorner.SetActive(false);

			UpdateUI();
			// The EnterMode notification is posted from a coroutine 0.05 s later rather than in
			// this call, so listeners run after all the objects above have been toggled.
			StartCoroutine(SendThreeModeMessage());
		}

		/// <summary>
		/// Mirror of DoThreeMode for 2D. It also closes the loaded profile, looking MAINDXFREAD up
		/// again in case Init found none on ProfileGroup.
		/// </summary>
		private void DoTwoMode () {
			if (VirtualCCHelper.GALSARENShowMode == ShowMode.TwoDMode) {
				return;
			}
			loadCorner = false;
			RefrenshCorner();
			twoImg.sprite = TwoSelect;
			threeImg.sprite = ThreeUnSelect;
			VirtualCCHelper.GALSARENShowMode = ShowMode.TwoDMode;
			threeCamera.depth = 0;
			ThreeDCameraObject.SetActive(false);
			//light  
			RenderSettings.reflectionIntensity = 0;
			MaskObject.SetActive(false);
			LoadProfile.SetActive(false);
            LoadCorner.SetActive(true);
			if (null == mainDxfRead) {
				mainDxfRead = ProfileGroup.GetComponent<MAINDXFREAD>();
			}
			if (null != mainDxfRead) {
				mainDxfRead.CloseProfile();
			}
			UpdateUI();
			StartCoroutine(SendTwoModeMessage());
		}

		/// <summary>
		/// Flips the corner state; the Image is fetched again if it is still null so that
		/// RefrenshCorner can set its sprite.
		/// </summary>
		private void DoLoadCorner () {
			loadCorner = !loadCorner;

			if (null == loadCornerImage) {
				loadCornerImage = LoadCorner.GetComponent<Image>();
			}
			RefrenshCorner();
		}

		/// <summary>
		/// Publishes the toggle globally, swaps the button sprite, and applies or clears corner
		/// rotations starting from the frame registered under ID 0. When no Frame has that ID, only
		/// the flag and sprite change.
		/// </summary>
		private void RefrenshCorner () {
			VirtualCCHelper.LoadCorner = loadCorner;
			if (loadCorner) {
				loadCornerImage.sprite = LoadCornerSelect;
				Frame _frame = VirtualCCHelper.GetCCBaseByID(0) as Frame;
				if (null != _frame) {
					this.UpdateChildLeftRot(_frame);
					this.UpdateChildRightRot(_frame);
				}
			}
			else {
				loadCornerImage.sprite = LoadCornerUnSelect;
				Frame _frame = VirtualCCHelper.GetCCBaseByID(0) as Frame;
				if (null != _frame) {
					this.ResetUpdateChildRot(_frame);
				}
			}
		}

		/// <summary>
		/// Same setup as DoTwoMode, but without its already-2D guard, the profile close and the
		/// EnterMode notification. This lets it force the initial state even when GALSARENShowMode
		/// already reads 2D.
		/// </summary>
		private void InitTwoMode () {
			loadCorner = false;
			RefrenshCorner();
			twoImg.sprite = TwoSelect;
			threeImg.sprite = ThreeUnSelect;
			VirtualCCHelper.GALSARENShowMode = ShowMode.TwoDMode;
			threeCamera.depth = 0;
			ThreeDCameraObject.SetActive(false);
			//light  
			RenderSettings.reflectionIntensity = 0;
			MaskObject.SetActive(false);
			LoadProfile.SetActive(false);
            LoadCorner.SetActive(true);
			UpdateUI();
		}

		private void UpdateUI () {
			UpdateBarSignal.Dispatch();
		}

		/// <summary>
		/// Sets each right corner bar's SideCorner child to a Y rotation of +CornerAngle, then
		/// recurses into the frames attached to that bar, so the whole subtree below the starting
		/// frame is updated. The left and reset variants walk the tree the same way.
		/// </summary>
		private void UpdateChildRightRot (Frame _baseFrame) {
			_baseFrame.CornerBarRightList.ForEach(x =>
			{
				if (null != x) {
					Transform t = x.AttachObject.transform.Find("SideCorner");
					if (null != t) {
						t.transform.localRotation = Quaternion.Euler(0, x.CornerAngle, 0);
					}
				}
				x.FrameList.ForEach(frame =>
				{
					Frame _frame = frame as Frame;
					if (null != _frame) {
						UpdateChildRightRot(_frame);
					}
				});
			});
		}

		private void UpdateChildLeftRot (Frame _baseFrame) {
			_baseFrame.CornerBarLeftList.ForEach(x =>
			{
				if (null != x) {
					Transform t = x.AttachObject.transform.Find("SideCorner");
					// Left corners use the negated angle: a CornerAngle of 30 gives -30° about Y
					// here, where the right side gets +30°.
					t.transform.localRotation = Quaternion.Euler(0, -x.CornerAngle, 0);
				}
				x.FrameList.ForEach(frame =>
				{
					Frame _frame = frame as Frame;
					if (null != _frame) {
						UpdateChildLeftRot(_frame);
					}
				});
			});
		}

		/// <summary>
		/// Walks CornerBarTotalList, so corners on both sides return to identity rotation whatever
		/// their angle.
		/// </summary>
		private void ResetUpdateChildRot (Frame _baseFrame) {
			_baseFrame.CornerBarTotalList.ForEach(x =>
			{
				if (null != x) {
					Transform t = x.AttachObject.transform.Find("SideCorner");
					t.transform.localRotation = Quaternion.identity;
				}
				x.FrameList.ForEach(frame =>
				{
					Frame _frame = frame as Frame;
					if (null != _frame) {
						ResetUpdateChildRot(_frame);
					}
				});
			});
		}

		System.Collections.IEnumerator SendThreeModeMessage () {
			yield return new WaitForSeconds(0.05f);
			NotificationCenter.DefaultCenter().PostNotification(this, "EnterMode", "ThreeMode");
		}

		System.Collections.IEnumerator SendTwoModeMessage () {
			yield return new WaitForSeconds(0.05f);
			NotificationCenter.DefaultCenter().PostNotification(this, "EnterMode", "TwoMode");
		}

		/// <summary>
		/// Shows the save dialog and, if the user confirms, switches to 3D and starts the export. The
		/// handler is attached to OnResetConfirm only once.
		/// </summary>
		public void DoThreeD () {
			if (null == SaveConfirmObject) {
				return;
			}
			if (null == root) {
				return;
			}
			SaveConfirmObject.SetActive(true);
			if (null == resetConfirmManager) {
				resetConfirmManager = SaveConfirmObject.GetComponent<ResetConfirmManager>();
			}
			if (null != resetConfirmManager) {
				resetConfirmManager.OnResetConfirm -= OnSaveConfirm;
				resetConfirmManager.OnResetConfirm += OnSaveConfirm;
			}
		}

		/// <summary>
		/// A false answer does nothing here. A true one forces 3D before the export coroutine
		/// starts, so the export runs in 3D mode.
		/// </summary>
		private void OnSaveConfirm (bool value) {
			// save progress
			if (value) {
				DoThreeMode();
				StartCoroutine(SaveAndExit());
			}
		}

		/// <summary>
		/// Tells the endpoint to exit with the path set to null. The window is minimised only if a
		/// 200 reply arrives within the 3-second timeout.
		/// </summary>
		public void DoExit () {
			Debug.Log("URL:" + string.Format("http://127.0.0.1:{0}/?path=null", VirtualCCHelper.ExportPort));
			var request = new BestHTTP.HTTPRequest(new Uri(string.Format("http://127.0.0.1:{0}/?path=null", VirtualCCHelper.ExportPort)), OnRequestExitFinished);
			request.Timeout = TimeSpan.FromSeconds(3);
			request.Send();
		}

		private void OnRequestExitFinished (BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response) {
			Debug.Log(response.StatusCode);
			// Exceptions from the status check or the minimise call are caught and logged rather
			// than propagated.
			try {
				if (response.StatusCode == 200) {
					OnClickMinimize();
				}
			} catch (Exception e) {
				Debug.Log("Error:" + e.ToString());
			}
		}

		/// <summary>
		/// The two 0.1 s waits put RefrenceGameObject and DoExport in separate frames.
		/// </summary>
		private System.Collections.IEnumerator SaveAndExit () {
			yield return new WaitForSeconds(0.1f);
			ExportObj exportObj = root.GetComponent<ExportObj>();
			exportObj.RefrenceGameObject();
			yield return new WaitForSeconds(0.1f);
			string _path = exportObj.DoExport(true);
			// The export path is expected to end in a four-character extension, which is cut off:
			// for example, "model.xyz" gives "model.info" for the label file, and the bare "model"
			// is sent as the path query.
			SaveInfo(_path.Substring(0, _path.Length - 4) + ".info");
			Debug.Log("URL:" + string.Format("http://127.0.0.1:{0}/?path={1}", VirtualCCHelper.ExportPort, _path.Substring(0, _path.Length - 4)));
			var request = new BestHTTP.HTTPRequest(new Uri(string.Format("http://127.0.0.1:{0}/?path={1}", VirtualCCHelper.ExportPort, _path.Substring(0, _path.Length - 4))), OnRequestFinished);
			request.Timeout = TimeSpan.FromSeconds(3);
			request.Send();
		}

		/// <summary>
		/// Builds an InfoGroup of dimension labels for every frame-type element and writes it to
		/// _path as UTF-8 JSON.
		/// </summary>
		private void SaveInfo (string _path) {
			Debug.Log("InfoPath: " + _path);
			InfoGroup info = new InfoGroup();
			foreach (KeyValuePair<int, CCBase> map in VirtualCCHelper.ReleationMap) {
				if (map.Value.TypeName == "Frame" || map.Value.TypeName == "FrameUC" ||
				    map.Value.TypeName == "FrameBEW" || map.Value.TypeName == "FrameTR" ||
				    map.Value.TypeName == "FrameCA" || map.Value.TypeName == "FrameCAS") {
					Frame _frame = map.Value as Frame;
					if (null != _frame) {
						//VBarInfo
						_frame.VBarInfoList.ForEach(x => {
							UnityEngine.Object.Destroy(x.AttachObject);
						});
						_frame.VBarInfoList.Clear();
						// Spacing labels are produced only when the frame has vertical bars and a
						// display mode other than None.
						if (null != _frame.VBarList && _frame.VBarList.Count > 0 && _frame.VBarInfoMode != VBarInfoModeEnum.None) {
							List<Bar> VList = new List<Bar>();
							VList.Add(_frame.leftBar);
							_frame.VBarList.ForEach(x => {
								VList.Add(x);
							});
							VList.Add(_frame.rightBar);
							// The outer left and right bars plus the inner bars, ordered by x,
							// give one label per adjacent pair. For example, bars at x 0, 500 and
							// 1200 yield spans 0–500 and 500–1200.
							VList = VList.OrderBy(x => x.P1M.x).ToList();
							//VBarInfo
							for (int i = 0; i < VList.Count - 1; ++i) {
								if (VList.Count == 2) {
									break;
								}
								// Labels run along P2M.y in the Up direction by default, and along
								// P1M.y in the Down direction in Down mode. Both directions are
								// horizontal, so the value is the x difference between the label's
								// endpoints.
								InfoLabel _vTopInfoLabel = new InfoLabel(new Vector2(VList[i].AlignPM.x, _frame.P2M.y), new Vector2(VList[i + 1].AlignPM.x, _frame.P2M.y), InfoLabelType.Level1, InfoLabelDirection.HorizentalUp);
								if (_frame.VBarInfoMode == VBarInfoModeEnum.Down) {
									_vTopInfoLabel = new InfoLabel(new Vector2(VList[i].AlignPM.x, _frame.P1M.y), new Vector2(VList[i + 1].AlignPM.x, _frame.P1M.y), InfoLabelType.Level1, InfoLabelDirection.HorizentalDown);
								}
								float _value = 0f;
								if (_vTopInfoLabel._infoDir == InfoLabelDirection.HorizentalDown || _vTopInfoLabel._infoDir == InfoLabelDirection.HorizentalUp) {
									_value = _vTopInfoLabel.P2MM.x - _vTopInfoLabel.P1MM.x;
								}
								else if (_vTopInfoLabel._infoDir == InfoLabelDirection.VerticalLeft || _vTopInfoLabel._infoDir == InfoLabelDirection.VerticalRight) {
									_value = _vTopInfoLabel.P2MM.y - _vTopInfoLabel.P1MM.y;
								}
								else {
									_value = _vTopInfoLabel.P2MM.x - _vTopInfoLabel.P1MM.x;
								}
								info.labelInfoList.Add(new LabelInfo(_vTopInfoLabel.LLineArray[1], _vTopInfoLabel.RLineArray[1], _value));
							}
						}
						//HBarInfo
						_frame.HBarInfoList.ForEach(x => {
							UnityEngine.Object.Destroy(x.AttachObject);
						});
						_frame.HBarInfoList.Clear();
						if (null != _frame.HBarList && _frame.HBarList.Count > 0 && _frame.HBarInfoMode != HBarInfoModeEnum.None) {
							List<Bar> HList = new List<Bar>();
							HList.Add(_frame.bottomBar);
							foreach (Bar bar in _frame.HBarList) {
								HList.Add(bar);
							}
							HList.Add(_frame.topBar);
							// Same scheme for horizontal bars: the bottom, inner and top bars are
							// sorted by y. Labels go at P1M.x unless the mode is Right (then
							// P2M.x), and the value is the y difference.
							HList = HList.OrderBy(x => x.P1M.y).ToList();
							//HBarInfo
							for (int i = 0; i < HList.Count - 1; ++i) {
								if (HList.Count == 2) {
									break;
								}
								InfoLabel _hLeftInfoLabel = new InfoLabel(new Vector2(_frame.P1M.x, HList[i].AlignPM.y), new Vector2(_frame.P1M.x, HList[i + 1].AlignPM.y), InfoLabelType.Level1, InfoLabelDirection.VerticalLeft);
								if (_frame.HBarInfoMode == HBarInfoModeEnum.Right) {
									_hLeftInfoLabel = new InfoLabel(new Vector2(_frame.P2M.x, HList[i].AlignPM.y), new Vector2(_frame.P2M.x, HList[i + 1].AlignPM.y), InfoLabelType.Level1, InfoLabelDirection.VerticalRight);
								}
								float _value = 0f;
								if (_hLeftInfoLabel._infoDir == InfoLabelDirection.HorizentalDown || _hLeftInfoLabel._infoDir == InfoLabelDirection.HorizentalUp) {
									_value = _hLeftInfoLabel.P2MM.x - _hLeftInfoLabel.P1MM.x;
								}
								else if (_hLeftInfoLabel._infoDir == InfoLabelDirection.VerticalLeft || _hLeftInfoLabel._infoDir == InfoLabelDirection.VerticalRight) {
									_value = _hLeftInfoLabel.P2MM.y - _hLeftInfoLabel.P1MM.y;
								}
								else {
									_value = _hLeftInfoLabel.P2MM.x - _hLeftInfoLabel.P1MM.x;
								}
								info.labelInfoList.Add(new LabelInfo(_hLeftInfoLabel.BLineArray[1], _hLeftInfoLabel.TLineArray[1], _value));
							}
						}
					}
				}

				// Besides the bar spacings, a plain Frame adds its outer vertical label on the
				// side chosen by HBarInfoMode and its outer horizontal label on the side chosen by
				// VBarInfoMode.
				if (map.Value.TypeName == "Frame") {
					Frame _frame = map.Value as Frame;
					if (null != _frame) {
						if (_frame.HBarInfoMode == HBarInfoModeEnum.Left) {
							info.labelInfoList.Add(new LabelInfo(_frame.vLeftInfoLabel.BLineArray[1], _frame.vLeftInfoLabel.TLineArray[1], _frame.vLeftInfoLabel.Value));
						}
						else if (_frame.HBarInfoMode == HBarInfoModeEnum.Right) {
							info.labelInfoList.Add(new LabelInfo(_frame.vRightInfoLabel.BLineArray[1], _frame.vRightInfoLabel.TLineArray[1], _frame.vRightInfoLabel.Value));
						}
						if (_frame.VBarInfoMode == VBarInfoModeEnum.Up) {
							info.labelInfoList.Add(new LabelInfo(_frame.hUpInfoLabel.LLineArray[1], _frame.hUpInfoLabel.RLineArray[1], _frame.hUpInfoLabel.Value));
						}
						else if (_frame.VBarInfoMode == VBarInfoModeEnum.Down) {
							info.labelInfoList.Add(new LabelInfo(_frame.hDownInfoLabel.LLineArray[1], _frame.hDownInfoLabel.RLineArray[1], _frame.hDownInfoLabel.Value));
						}
					}
				}

				// FrameBEW always adds all four outer labels and FrameTR adds three, whatever
				// their info modes. FrameUC, FrameCA and FrameCAS get only the spacing labels.
				if (map.Value.TypeName == "FrameBEW") {
					FrameBEW _frame = map.Value as FrameBEW;
					if (null != _frame) {
						info.labelInfoList.Add(new LabelInfo(_frame.vLeftInfoLabel.BLineArray[1], _frame.vLeftInfoLabel.TLineArray[1], _frame.vLeftInfoLabel.Value));
						info.labelInfoList.Add(new LabelInfo(_frame.vRightInfoLabel.BLineArray[1], _frame.vRightInfoLabel.TLineArray[1], _frame.vRightInfoLabel.Value));
						info.labelInfoList.Add(new LabelInfo(_frame.hUpInfoLabel.LLineArray[1], _frame.hUpInfoLabel.RLineArray[1], _frame.hUpInfoLabel.Value));
						info.labelInfoList.Add(new LabelInfo(_frame.hDownInfoLabel.LLineArray[1], _frame.hDownInfoLabel.RLineArray[1], _frame.hDownInfoLabel.Value));
					}
				}

				if (map.Value.TypeName == "FrameTR") {
					FrameTR _frame = map.Value as FrameTR;
					if (null != _frame) {
						info.labelInfoList.Add(new LabelInfo(_frame.vRightInfoLabel.BLineArray[1], _frame.vRightInfoLabel.TLineArray[1], _frame.vRightInfoLabel.Value));
						info.labelInfoList.Add(new LabelInfo(_frame.hDownInfoLabel.LLineArray[1], _frame.hDownInfoLabel.RLineArray[1], _frame.hDownInfoLabel.Value));
						info.labelInfoList.Add(new LabelInfo(_frame.vTopHeightInfoLabel.BLineArray[1], _frame.vTopHeightInfoLabel.TLineArray[1], _frame.vTopHeightInfoLabel.Value));
					}
				}
			}
			string _json = JsonUtility.ToJson(info);
			byte[] _bytes = System.Text.Encoding.UTF8.GetBytes(_json);
			string _pathString = _path;
			// FileMode.Create truncates any existing file of the same name.
			FileStream create = new FileStream(_pathString, FileMode.Create);
			//写在文件中（先创建FileStream对象才能写入） 
			create.Write(_bytes, 0, _bytes.Length);
			if (create != null) create.Close();
		}

		/// <summary>
		/// On a 200 reply to the export report the window is minimised; any other code is only
		/// logged.
		/// </summary>
		private void OnRequestFinished (BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response) {
			Debug.Log(response.StatusCode);
			try {
				if (response.StatusCode == 200) {
					OnClickMinimize();
				}
			} catch (Exception e) {
				Debug.Log("Error:" + e.ToString());
			}
		}

		/// <summary>
		/// Both window handlers act on WindowMaxAndMin.ParenthWnd.
		/// </summary>
		public void OnClickMinimize () {
			ShowWindow(WindowMaxAndMin.ParenthWnd, SW_SHOWMINIMIZED);
		}

		public void OnClickMaximize () {
			ShowWindow(WindowMaxAndMin.ParenthWnd, SW_SHOWMAXIMIZED);
		}
	}
}
