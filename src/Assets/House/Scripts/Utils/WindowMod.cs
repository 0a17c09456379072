/*
 * Declares Win32 user32 imports for changing a window's style and position and for getting the
 * foreground window, plus a coroutine that puts the player into a 1280x800 window.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;

namespace Assets.House.Scripts.Utils
{
    public class WindowMod : MonoBehaviour
    {
        public Rect screenPosition;

        //用来移动的几个变量
        private const uint SWP_SHOWWINDOW = 0x0040;
        private const int GWL_STYLE = -16;
        private const int WS_BORDER = 1;
        private const int WS_POPUP = 0x800000;
        //使用的函数 
        [DllImport("user32.dll")]
        private static extern System.IntPtr SetWindowLong(System.IntPtr hwnd, int _nIndex, int dwNewLong);
        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(System.IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
        [DllImport("user32.dll")]
        private static extern System.IntPtr GetForegroundWindow();

        // Use this for initialization
        void Start()
        {
        }

        /// <summary>
        /// Runs only when started as a coroutine; the yield delays the resolution change by one
        /// frame before it switches to windowed 1280x800.
        /// </summary>
        IEnumerator SetWindow()
        {
            yield return null;
            Screen.SetResolution(1280, 800, false);
        }

    }
}
