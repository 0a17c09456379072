/*
 * Caches the handle that Win32 GetActiveWindow returns on first read under Windows, for later
 * ShowWindow calls.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// 程序主窗口的句柄，供最小化、最大化使用（Win32 ShowWindow）。只在 Windows 上有值，其他平台为 IntPtr.Zero。
/// </summary>
public static class WindowMaxAndMin
{
    [DllImport("user32.dll")]
    private static extern IntPtr GetActiveWindow();

    private static IntPtr _parenthWnd = IntPtr.Zero;

    /// <summary>
    /// 第一次取的时候是程序的活动窗口，之后不变
    /// </summary>
    public static IntPtr ParenthWnd
    {
        get
        {
            // A zero result is not cached as found, so a later read tries again.
            if (_parenthWnd == IntPtr.Zero && (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor))
            {
                _parenthWnd = GetActiveWindow();
            }
            return _parenthWnd;
        }
    }
}
