/*
 * Saves a picture of the current frames as a JPG. Init caches the attached Camera and publishes
 * the view in VirtualSunHouseHelper.CCCaptureView. SaveCapture names the file from
 * CCFileExportPath, ExportName and CCPictureSuffix and aims the camera at all AnyFrame geometry.
 * At the end of the frame it renders into a screen-sized texture, which is encoded and written.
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
	public class CCSHCaptureView : strange.extensions.mediation.impl.View
	{
		private Camera renderCamera;

		internal void Init()
		{
			if (renderCamera==null)
			{
				renderCamera = GetComponent<Camera>();
			}
			VirtualSunHouseHelper.CCCaptureView = this;
		}

		public void SaveCapture()
		{
			string willSaveFullName = SunHouseHelper.CCFileExportPath + SunHouseHelper.ExportName + "." + SunHouseHelper.CCPictureSuffix;
			SetCamera();
			StartCoroutine(CaptureTexture(renderCamera, new Rect(0, 0, Screen.width, Screen.height), willSaveFullName));
		}

		/// <summary>
		/// The bounds cover every AnyFrame outline point and every bar's outside points in
		/// GALSARENReleationMap. With no AnyFrame they stay at their ±1000 start values, which puts
		/// the center at (0,0).
		/// </summary>
		void SetCamera()
		{
			if (renderCamera == null)
			{
				renderCamera = GetComponent<Camera>();
			}
			double minX = 1000;
			double maxX = -1000;
			double minY = 1000;
			double maxY = -1000;
			foreach (KeyValuePair<int, GALSARENBase> kv in VirtualSunHouseHelper.GALSARENReleationMap)
			{
				if (kv.Value.TypeName == "AnyFrame")
				{
					AnyFrame anyFrame = kv.Value as AnyFrame;
					if (anyFrame != null)
					{
						minX = Math.Min(minX, anyFrame.PtOutGroup.Min(item => item.x));
						minY = Math.Min(minY, anyFrame.PtOutGroup.Min(item => item.y));
						maxX = Math.Max(maxX, anyFrame.PtOutGroup.Max(item => item.x));
						maxY = Math.Max(maxY, anyFrame.PtOutGroup.Max(item => item.y));
						anyFrame.FrameBarGroup.ForEach(item => {
							minX = Math.Min(minX, item.GetBarOutSidePt().Min(pt => pt.x));
						});
						anyFrame.FrameBarGroup.ForEach(item => {
							minY = Math.Min(minY, item.GetBarOutSidePt().Min(pt => pt.y));
						});
						anyFrame.FrameBarGroup.ForEach(item => {
							maxX = Math.Max(maxX, item.GetBarOutSidePt().Max(pt => pt.x));
						});
						anyFrame.FrameBarGroup.ForEach(item => {
							maxY = Math.Max(maxY, item.GetBarOutSidePt().Max(pt => pt.y));
						});
					}
				}
			}
			double width = maxX - minX;
			double height = maxY - minY;
			Vector2d center = new Vector2d((minX + (maxX - minX) * 0.5), (minY + (maxY - minY) * 0.5));
			// The camera sits 10 units in front of the box center, matching the distance of 10
			// used in the field-of-view formula below.
			transform.localPosition = new UnityEngine.Vector3((float)center.x, (float)center.y, -10f);
			// Pads each extent by 1 and turns the width into an equivalent height by dividing by
			// aspect. It then takes twice the angle whose tangent is half that height over 10.
			// Example: a 6 by 2 box at aspect 1.5 gives max(3, 7 / 1.5) ≈ 4.67, so the tangent is
			// 0.233.
			renderCamera.fieldOfView = VirtualCCHelper.ConvertRadiansToDegrees((float)Math.Atan(Math.Max(maxY - minY + 1, (maxX - minX + 1) / renderCamera.aspect) * 0.5 / 10)) * 2;
		}

		private IEnumerator CaptureTexture(Camera mCamera, Rect mRect, string mLargeFileName)
		{
			// Waits until rendering for this frame has finished before drawing offscreen.
			yield return new WaitForEndOfFrame();

			RenderTexture mRender = new RenderTexture((int)mRect.width, (int)mRect.height, 32);
			mCamera.targetTexture = mRender;
			mCamera.Render();
			// ReadPixels copies from RenderTexture.active, so it must be set before reading.
			RenderTexture.active = mRender;

			Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGBA32, false);
			mTexture.ReadPixels(mRect, 0, 0);
			mTexture.Apply();

			// Restores screen rendering and frees the temporary render texture.
			mCamera.targetTexture = null;
			RenderTexture.active = null;
			Destroy(mRender);

			yield return mTexture;

			//将图片保存为JPG格式
			byte[] byteLarges = mTexture.EncodeToJPG(100);
			System.IO.File.WriteAllBytes(mLargeFileName, byteLarges);
			/* 释放内存 */
			mTexture = null;
			byteLarges = null;
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}
}
