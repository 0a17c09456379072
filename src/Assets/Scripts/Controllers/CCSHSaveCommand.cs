/*
 * Save command that first records the current export name in the shared SunHouseHelper.WindowsDic,
 * keyed by the center view's frame count, and then asks the center view to save the house. The
 * recording step runs only when a pending add-to-storage flag is set and the frame-window database
 * is not being created. Of the three views fetched and cast from VirtualSunHouseHelper, only the
 * center view is used.
 */
using System;
using strange.extensions.command.impl;
using UnityEngine;
using Assets.Scripts.Interface;
using strange.extensions.context.api;
using Assets.Scripts.Views;
using Assets.Comm.Scripts;
using System.Collections.Generic;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Controllers
{
    public class CCSHSaveCommand : Command
    {
        [CCInject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [CCInject]
        public IWindowService windowService { get; set; }

        public override void Execute()
        {
            Debug.Log("CCSH SaveCommand");
            CCSHCenterView center = VirtualSunHouseHelper.CCCenterView as CCSHCenterView;


            CCSHShowModeView showModeCC = VirtualSunHouseHelper.CCShowModeView as CCSHShowModeView;

            CCSHCaptureView captureview = VirtualSunHouseHelper.CCCaptureView as CCSHCaptureView;

            if (!SunHouseHelper.IsCreateFrameWindowsDB  && SunHouseHelper.IsAddToWindowsStorage)
            {
                int _framecount = center.GetCurrentFrameCount();
                // Counts of zero or below are never stored as dictionary keys.
                if (_framecount > 0)
                {
                    if (SunHouseHelper.WindowsDic.ContainsKey(_framecount))
                    {
                        var windows = SunHouseHelper.WindowsDic[_framecount];
                        // The Contains check keeps each per-count list free of duplicate export
                        // names.
                        if (!windows.Contains(SunHouseHelper.ExportName))
                        {
                            windows.Add(SunHouseHelper.ExportName);
                        }

                    }
                    else
                    {
                        List<string> newwindows = new List<string>();

                        newwindows.Add(SunHouseHelper.ExportName);
                        SunHouseHelper.WindowsDic.Add(_framecount, newwindows);
                    }
                }
                // The flag is cleared even when the count was not positive, so each request is
                // handled at most once.
                SunHouseHelper.IsAddToWindowsStorage = false;
            }

            // Saving happens on every call, whether or not the storage step ran.
            center.SaveSunHouse();


        }
    }
}
