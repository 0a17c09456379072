/*
 * Wraps the Windows common-dialog functions for choosing a file to open or a place to save.
 * OpenFileName copies the native OPENFILENAME structure field by field, and its sequential layout
 * makes it marshal in the order the fields are declared. The caller fills it in and passes it to
 * GetOFN or GetSFN. On a true result the chosen path is read back from the same object.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

namespace Assets.House.Scripts.Utils
{
    /// <summary>
    /// 打开windows文件浏览器
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public class OpenFileName
    {
        /// <summary>
        /// structSize must hold the marshalled size of this class, for example from Marshal.SizeOf,
        /// before a call, or the dialog function fails.
        /// </summary>
        public int structSize = 0;
        public System.IntPtr dlgOwner = System.IntPtr.Zero;
        public System.IntPtr instance = System.IntPtr.Zero;

        public String filter = null;
        public String customFilter = null;
        public int maxCustFilter = 0;
        public int filterIndex = 0;

        /// <summary>
        /// file receives the selected path; maxFile gives the buffer length in characters, so file
        /// must already be at least that long.
        /// </summary>
        public String file = null;
        public int maxFile = 0;

        public String fileTitle = null;
        public int maxFileTitle = 0;

        public String initialDir = null;

        public String title = null;

        public int flags = 0;
        public short fileOffset = 0;
        public short fileExtension = 0;

        public String defExt = null;

        public System.IntPtr custData = System.IntPtr.Zero;
        public System.IntPtr hook = System.IntPtr.Zero;

        public String templateName = null;
        public System.IntPtr reservedPtr = System.IntPtr.Zero;
        public int reservedInt = 0;
        public int flagsEx = 0;
    }

    public class LocalDialog
    {
        /// <summary>
        /// CharSet.Auto picks the Unicode entry points on Windows, which matches the string fields
        /// of OpenFileName.
        /// </summary>
        [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
        public static extern bool GetOpenFileName([In, Out] OpenFileName ofn);

        [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
        public static extern bool GetSaveFileName([In, Out] OpenFileName ofn);

        /// <summary>
        /// Returns false when the user cancels the dialog or an error occurs.
        /// </summary>
        public static bool GetOFN([In, Out] OpenFileName ofn)
        {
            return GetOpenFileName(ofn);
        }

        public static bool GetSFN([In, Out] OpenFileName ofn)
        {
            return GetSaveFileName(ofn);
        }
    }
}
