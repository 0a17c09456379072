/*
 * Builds or restores a sun-house frame from the JSON in SunHouseHelper.DesignCCData. When
 * IsCreateFrameWindowsDB is set, it then pushes the frame's width and height and asks for a save.
 * Awake publishes the instance in VirtualSunHouseHelper. Init prepares the export folders, fetches
 * the center view and schedules LoadFrame. LoadFrame takes ExportName from the JSON, then either
 * has the center view load the command file of that name in CCCmdExportPath or dispatches
 * FrameClickSignal with the parsed parameter. Size changes go out as Update_AnyFrameValue commands
 * on ClickSignal, and SaveSignal follows only after them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Comm.Scripts;
using Assets.Scripts.Comm;
using System.Linq;
using DG.Tweening;

namespace Assets.Scripts.Views
{
	public class CCOpeEleSunHouseView : strange.extensions.mediation.impl.View
	{
		public UnityEngine.GameObject WindowDataMgrObject;
		/// <summary>
		/// windowDataMgr receives ToProcess values rising 80, 90, 95, 100 as loading proceeds. Its
		/// GameObject is shown only when IsCreateFrameWindowsDB is true.
		/// </summary>
		public WindowDataMgr windowDataMgr;
		/// <summary>
		/// Filled in Init from VirtualSunHouseHelper.CCCenterView. LoadExist calls it, so a load
		/// before Init, or while that static is still null, fails with a NullReferenceException
		/// that LoadFrame's catch only logs.
		/// </summary>
		private CCSHCenterView centerView;
		/// <summary>
		/// Carries the parsed frame parameter and is dispatched only when no saved command file
		/// exists for ExportName.
		/// </summary>
		public strange.extensions.signal.impl.Signal<AnyBaseParameter> FrameClickSignal = new strange.extensions.signal.impl.Signal<AnyBaseParameter>();
		/// <summary>
		/// Carries Update_AnyFrameValue commands that hold copies of the frame's parameter before
		/// and after one property change.
		/// </summary>
		public strange.extensions.signal.impl.Signal<UIAnyFrameParameter> ClickSignal = new strange.extensions.signal.impl.Signal<UIAnyFrameParameter>();
		public strange.extensions.signal.impl.Signal SaveSignal = new strange.extensions.signal.impl.Signal();
		/// <summary>
		/// Coroutine started by the latest UpdateSize call, or null when that call stopped early.
		/// SaveAfterUpdateSize waits on it.
		/// </summary>
		private Coroutine updateSizeRoutine;

		/// <summary>
		/// Publishes this instance so other code can reach it through
		/// VirtualSunHouseHelper.CCOpeEleSunHouseView.
		/// </summary>
		private void Awake()
		{
			Debug.Log("SHView Awake Time:" + Time.realtimeSinceStartup);
			VirtualSunHouseHelper.CCOpeEleSunHouseView = this;
		}

		internal void Init()
		{
			Debug.Log("SHView Init Time:" + Time.realtimeSinceStartup);
			centerView = VirtualSunHouseHelper.CCCenterView;
			// InitFolder must precede LoadFrame, because CleanExist and LoadExist build their
			// paths from CCCmdExportPath.
			InitFolder();
			WindowDataMgrObject.SetActive(SunHouseHelper.IsCreateFrameWindowsDB);
			windowDataMgr.ToProcess = 80;
			// Invoke finds LoadFrame by its string name, so renaming that method silently stops
			// the first load. The 0.3 s delay moves that load past this call.
			Invoke("LoadFrame", 0.3f);
		}

		/// <summary>
		/// Sets CCCmdExportPath and CCFileExportPath and creates both folders if missing;
		/// CreateDirectory also creates LocalDB. Desktop players and editors use the parent of
		/// Application.dataPath, e.g. "/Apps/Sun/Data" gives "/Apps/Sun/LocalDB/ExportCCCmd/".
		/// Android and iOS use Application.persistentDataPath. On WebGL or any other platform
		/// nothing is set, so both paths keep their previous values. The trailing slash matters
		/// because file names are appended with no separator.
		/// </summary>
		void InitFolder()
		{
			if (Application.platform == RuntimePlatform.OSXPlayer||Application.platform == RuntimePlatform.OSXEditor)
			{
				string str_AppPath = Application.dataPath;
				str_AppPath = str_AppPath.Substring(0, str_AppPath.LastIndexOf("/"));
				string str_ExportCmd = str_AppPath + "/LocalDB/ExportCCCmd/";
				if (!System.IO.Directory.Exists(str_ExportCmd))
				{
					System.IO.Directory.CreateDirectory(str_ExportCmd);
				}
				SunHouseHelper.CCCmdExportPath = str_ExportCmd;

				str_ExportCmd = str_AppPath + "/LocalDB/Export/";
				if (!System.IO.Directory.Exists(str_ExportCmd))
				{
					System.IO.Directory.CreateDirectory(str_ExportCmd);
				}
				SunHouseHelper.CCFileExportPath = str_ExportCmd;
			}
			else if (Application.platform == RuntimePlatform.WindowsPlayer||Application.platform == RuntimePlatform.WindowsEditor)
			{
				string str_AppPath = Application.dataPath;
				str_AppPath = str_AppPath.Substring(0, str_AppPath.LastIndexOf("/"));
				string str_ExportCmd = str_AppPath + "/LocalDB/ExportCCCmd/";
				if (!System.IO.Directory.Exists(str_ExportCmd))
				{
					System.IO.Directory.CreateDirectory(str_ExportCmd);
				}
				SunHouseHelper.CCCmdExportPath = str_ExportCmd;

				str_ExportCmd = str_AppPath + "/LocalDB/Export/";
				if (!System.IO.Directory.Exists(str_ExportCmd))
				{
					System.IO.Directory.CreateDirectory(str_ExportCmd);
				}
				SunHouseHelper.CCFileExportPath = str_ExportCmd;
			}
			else if (Application.platform == RuntimePlatform.Android)
			{
				string str_AppPath = Application.persistentDataPath;
				string str_ExportCmd = str_AppPath + "/LocalDB/ExportCCCmd/";
				if (!System.IO.Directory.Exists(str_ExportCmd))
				{
					System.IO.Directory.CreateDirectory(str_ExportCmd);
				}
				SunHouseHelper.CCCmdExportPath = str_ExportCmd;

				str_ExportCmd = str_AppPath + "/LocalDB/Export/";
				if (!System.IO.Directory.Exists(str_ExportCmd))
				{
					System.IO.Directory.CreateDirectory(str_ExportCmd);
				}
				SunHouseHelper.CCFileExportPath = str_ExportCmd;
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				string str_AppPath = Application.persistentDataPath;
				string str_ExportCmd = str_AppPath + "/LocalDB/ExportCCCmd/";
				if (!System.IO.Directory.Exists(str_ExportCmd))
				{
					System.IO.Directory.CreateDirectory(str_ExportCmd);
				}
				SunHouseHelper.CCCmdExportPath = str_ExportCmd;

				str_ExportCmd = str_AppPath + "/LocalDB/Export/";
				if (!System.IO.Directory.Exists(str_ExportCmd))
				{
					System.IO.Directory.CreateDirectory(str_ExportCmd);
				}
				SunHouseHelper.CCFileExportPath = str_ExportCmd;
			}
			else if (Application.platform == RuntimePlatform.WebGLPlayer)
			{

			}

			Debug.Log("Path:" + SunHouseHelper.CCCmdExportPath);
		}

		/// <summary>
		/// Starts EnumLoadData by name, so it can be stopped with StopCoroutine("EnumLoadData").
		/// </summary>
		public void ReloadData()
		{
			StartCoroutine("EnumLoadData");
		}

		/// <summary>
		/// Deletes the saved command file before reloading, so LoadExist finds nothing and
		/// LoadFrame dispatches FrameClickSignal from DesignCCData instead of restoring the old
		/// file. CleanExist uses the ExportName left by the previous LoadFrame, because the new
		/// name is only read inside LoadFrame. Each step waits 0.1 s.
		/// </summary>
		IEnumerator EnumLoadData()
		{
			yield return new WaitForSeconds(0.1f);
			CleanExist();
			yield return new WaitForSeconds(0.1f);
			LoadFrame();
		}

		void LoadFrame()
		{
			// An empty DesignCCData means nothing to build: progress is not advanced and no signal
			// is sent.
			if (SunHouseHelper.DesignCCData == "")
			{
				return;
			}
			Debug.Log("Data:" + SunHouseHelper.DesignCCData);

			try
			{
				// The outer JSON carries guidString and a nested JSON string. CCJsonHelper parses
				// the nested one into the concrete parameter type.
				var jsonData = JsonUtility.FromJson<JsonSunRoomData>(SunHouseHelper.DesignCCData);
				if (jsonData == null)
				{
					return;
				}
				AnyBaseParameter anyBaseParameter = new AnyBaseParameter();
				CCJsonHelper.FromJson(jsonData.jsonData, out anyBaseParameter);
				if (anyBaseParameter == null)
				{
					return;
				}
				// Must be set before LoadExist, which builds the command file path from
				// ExportName. CCSHCaptureView also names its JPG after it.
				SunHouseHelper.ExportName = jsonData.guidString;
				windowDataMgr.ToProcess = 90;
				// A saved command file wins: the center view restores it and FrameClickSignal is
				// skipped.
				if (!LoadExist())
				{
					FrameClickSignal.Dispatch(anyBaseParameter);
				}
				// Runs for both the restored frame and the freshly built one.
				if (SunHouseHelper.IsCreateFrameWindowsDB)
				{
					windowDataMgr.ToProcess = 95;
					UpdateSize();
					// UpdateSize only starts a coroutine, so SaveSignal is dispatched after that
					// coroutine has applied the width and height updates.
					StartCoroutine(SaveAfterUpdateSize());
				}
			}
			catch (Exception e)
			{
				// Any exception in parsing or loading is logged and stops the remaining steps.
				Debug.Log(e.ToString());
			}
		}

		/// <summary>
		/// A coroutine runs synchronously up to its first yield. So when UpdateSize started
		/// nothing, progress reaches 100 and SaveSignal fires inside LoadFrame itself. Otherwise,
		/// yielding the stored Coroutine waits until both size commands have been sent.
		/// </summary>
		private IEnumerator SaveAfterUpdateSize()
		{
			if (updateSizeRoutine != null)
			{
				yield return updateSizeRoutine;
			}
			windowDataMgr.ToProcess = 100;
			// Cleared just before SaveSignal so its listeners see false.
			SunHouseHelper.IsAddToWindowsStorage = false;
			SaveSignal.Dispatch();
		}

		/// <summary>
		/// Re-reads DesignCCData instead of using LoadFrame's result, and needs the parsed value to
		/// be an AnyFrameParameter. Any early return leaves updateSizeRoutine null, which
		/// SaveAfterUpdateSize treats as nothing to wait for. Clearing it first keeps a coroutine
		/// from an older call from being awaited.
		/// </summary>
		void UpdateSize()
		{
			updateSizeRoutine = null;
			if (!SunHouseHelper.IsCreateFrameWindowsDB)
			{
				return;
			}

			// GetAnyFrame gives the last AnyFrame in dictionary order, or null.
			AnyFrame frame = GetAnyFrame();
			if (frame == null)
			{
				return;
			}
			var jsonData = JsonUtility.FromJson<JsonSunRoomData>(SunHouseHelper.DesignCCData);
			if (jsonData == null)
			{
				return;
			}
			AnyBaseParameter anyBaseParameter = new AnyBaseParameter();
			CCJsonHelper.FromJson(jsonData.jsonData, out anyBaseParameter);
			AnyFrameParameter anyFrameParameter = anyBaseParameter as AnyFrameParameter;
			if (anyFrameParameter == null)
			{
				return;
			}
			updateSizeRoutine = StartCoroutine(UpdateSizeEnumerator(frame, anyFrameParameter.WidthM, anyFrameParameter.HeightM));
		}

		void Update()
		{

			if (Input.GetKeyDown(KeyCode.T))
			{
				List<Vector3d> outer1 = new List<Vector3d>();
				outer1.Add(new Vector3d(0, 2));
				outer1.Add(new Vector3d(0, 4));
				outer1.Add(new Vector3d(6, 4));
				outer1.Add(new Vector3d(6, 2));
				List<double> bar_Distances1 = new List<double>();
				bar_Distances1.Add(0);
				bar_Distances1.Add(0);
				bar_Distances1.Add(0);
				bar_Distances1.Add(0);
				// Outline points are normalized to the unit square, while the real extent travels
				// as lenX and lenY. Example: (0,2),(0,4),(6,4),(6,2) gives minX 0, minY 2, lenX 6
				// and lenY 2, so the points become (0,0),(0,1),(1,1),(1,0). A zero-length extent
				// would divide by zero.
				double minX = outer1.Min(item => item.x);
				double minY = outer1.Min(item => item.y);
				double maxX = outer1.Max(item => item.x);
				double maxY = outer1.Max(item => item.y);
				double lenX = maxX - minX;
				double lenY = maxY - minY;
				for (int i = 0; i < outer1.Count; i++)
				{
					Vector3d tmpVector = outer1[i];
					outer1[i] = new Vector3d((tmpVector.x - minX) / lenX, (tmpVector.y - minY) / lenY, 0);
				}

				string jsonString = CCJsonHelper.ToJson(new AnyFrameParameter_Custom("AnyFrame", AnyFrameType.Custom, new Vector2(0, 0), lenX, lenY, outer1.ToArray(), bar_Distances1.ToArray()));
				// Wrapped and stored the same way LoadFrame reads it, then loaded directly rather
				// than through Invoke.
				string designCCData = JsonUtility.ToJson(new JsonSunRoomData("JSRFrameNormal", "123456789", jsonString));
				SunHouseHelper.DesignCCData = designCCData;
				LoadFrame();
			}
			if (Input.GetKeyDown(KeyCode.O))
			{
				LoadExist();
			}
			if (Input.GetKeyDown(KeyCode.I))
			{
				foreach (KeyValuePair<GameObject, GALSARENBase> kv in VirtualSunHouseHelper.GALSARENObjectScript)
				{
					if (kv.Value.TypeName == "AnyFrame")
					{
						AnyFrame anyFrame = kv.Value as AnyFrame;
						if (anyFrame != null)
						{
							// Each parameter subclass needs a constructor that takes an instance
							// of itself, otherwise Activator.CreateInstance throws
							// MissingMethodException. Making two copies keeps PreData unchanged
							// while CurrentData is edited.
							AnyFrameParameter preAnyFrameParameter = (AnyFrameParameter)Activator.CreateInstance(anyFrame.AnyFrameParameter.GetType(), new object[] { anyFrame.AnyFrameParameter });
							AnyFrameParameter cur = (AnyFrameParameter)Activator.CreateInstance(anyFrame.AnyFrameParameter.GetType(), new object[] { anyFrame.AnyFrameParameter });
							string paraName = "HeightM";
							// The property is looked up by name on the runtime type. If none
							// matches, targetPara is null and SetValue throws.
							var targetPara = anyFrame.AnyFrameParameter.GetType().GetProperties().Where(item => item.Name == paraName).ToList().FirstOrDefault();
							targetPara.SetValue(cur, 3, null);
							UIAnyFrameParameter uiAnyFrameParameter = new UIAnyFrameParameter();
							uiAnyFrameParameter.cmdType = SHCommandType.Update_AnyFrameValue;
							uiAnyFrameParameter.TargetID = VirtualSunHouseHelper.GetTargetID(anyFrame);
							uiAnyFrameParameter.Frame = anyFrame;
							uiAnyFrameParameter.PreData = preAnyFrameParameter;
							uiAnyFrameParameter.CurrentData = cur;
							ClickSignal.Dispatch(uiAnyFrameParameter);
						}
					}
				}
			}
		}

		/// <summary>
		/// Deletes the command file named by ExportName; a missing file is not an error.
		/// </summary>
		void CleanExist()
		{
			string str_FullPath = SunHouseHelper.CCCmdExportPath + SunHouseHelper.ExportName;
			System.IO.FileInfo fileinfo = new System.IO.FileInfo(str_FullPath);
			if (fileinfo.Exists)
			{
				fileinfo.Delete();
			}
		}

		/// <summary>
		/// True only when the command file for ExportName exists, in which case the center view's
		/// LoadSunHouse is called first.
		/// </summary>
		bool LoadExist()
		{
			string str_FullPath = SunHouseHelper.CCCmdExportPath + SunHouseHelper.ExportName;
			System.IO.FileInfo fileinfo = new System.IO.FileInfo(str_FullPath);
			if (!fileinfo.Exists)
			{
				return false;
			}
			centerView.LoadSunHouse();
			return true;
		}

		string LoadFile(string fullPath)
		{
			var fileinfo = new System.IO.FileInfo(fullPath);
			if (!fileinfo.Exists)
			{
				return "error";
			}
			System.IO.StreamReader st_Read = null;
			st_Read = System.IO.File.OpenText(fullPath);
			string str_Data = st_Read.ReadToEnd();
			st_Read.Close();
			st_Read.Dispose();
			return str_Data;
		}

		/// <summary>
		/// Sends width and height as two separate Update_AnyFrameValue commands 0.05 s apart, each
		/// with copies taken just before it. The second pair is copied from
		/// _frame.AnyFrameParameter again after the wait. Its PreData therefore reflects whatever
		/// parameter the frame holds at that point, not the state before the width change.
		/// </summary>
		IEnumerator UpdateSizeEnumerator(AnyFrame _frame, double _widthM, double _heightM)
		{
			AnyFrameParameter oldParameter = _frame.AnyFrameParameter;
			AnyFrameParameter preAnyFrameParameter = (AnyFrameParameter)Activator.CreateInstance(oldParameter.GetType(), new object[] { oldParameter });
			AnyFrameParameter currentAnyFrameParameter = (AnyFrameParameter)Activator.CreateInstance(oldParameter.GetType(), new object[] { oldParameter });
			string paraNameW = "WidthM";
			// Reflection on the runtime type requires a public property named exactly WidthM with
			// a setter, and the boxed double must fit its type.
			var targetParaW = _frame.AnyFrameParameter.GetType().GetProperties().Where(item => item.Name==paraNameW).ToList().FirstOrDefault();
			targetParaW.SetValue(currentAnyFrameParameter, _widthM, null);
			UIAnyFrameParameter uiAnyFrameParameter = new UIAnyFrameParameter();
			uiAnyFrameParameter.cmdType = SHCommandType.Update_AnyFrameValue;
			uiAnyFrameParameter.TargetID = VirtualSunHouseHelper.GetTargetID(_frame);
			uiAnyFrameParameter.Frame = _frame;
			uiAnyFrameParameter.PreData = preAnyFrameParameter;
			uiAnyFrameParameter.CurrentData = currentAnyFrameParameter;
			ClickSignal.Dispatch(uiAnyFrameParameter);
			yield return new WaitForSeconds(0.05f);
			AnyFrameParameter oldParameter1 = _frame.AnyFrameParameter;
			AnyFrameParameter preAnyFrameParameter1 = (AnyFrameParameter)Activator.CreateInstance(oldParameter1.GetType(), new object[] { oldParameter1 });
			AnyFrameParameter currentAnyFrameParameter1 = (AnyFrameParameter)Activator.CreateInstance(oldParameter1.GetType(), new object[] { oldParameter1 });
			string paraNameH = "HeightM";
			var targetParaH = _frame.AnyFrameParameter.GetType().GetProperties().Where(item => item.Name == paraNameH).ToList().FirstOrDefault();
			targetParaH.SetValue(currentAnyFrameParameter1, _heightM, null);
			UIAnyFrameParameter uiAnyFrameParameter1 = new UIAnyFrameParameter();
			uiAnyFrameParameter1.cmdType = SHCommandType.Update_AnyFrameValue;
			uiAnyFrameParameter1.TargetID = VirtualSunHouseHelper.GetTargetID(_frame);
			uiAnyFrameParameter1.Frame = _frame;
			uiAnyFrameParameter1.PreData = preAnyFrameParameter1;
			uiAnyFrameParameter1.CurrentData = currentAnyFrameParameter1;
			ClickSignal.Dispatch(uiAnyFrameParameter1);
		}

		/// <summary>
		/// Scans every registered object and keeps overwriting, so with several AnyFrames the last
		/// one in dictionary enumeration order is returned. Returns null when none is found.
		/// </summary>
		AnyFrame GetAnyFrame()
		{
			AnyFrame anyFrame = null;
			foreach (KeyValuePair<GameObject, GALSARENBase> kv in VirtualSunHouseHelper.GALSARENObjectScript)
			{
				if (kv.Value.TypeName == "AnyFrame")
				{
					AnyFrame tmpAnyFrame = kv.Value as AnyFrame;
					if (tmpAnyFrame != null)
					{
						anyFrame = tmpAnyFrame;
					}
				}
			}
			return anyFrame;
		}
	}
}
