/*
 * Declares empty sequential-layout subclasses of ChinarFileDlog and binds GetOpenFileName and
 * GetSaveFileName from Comdlg32.dll. Each one passes its object [In] [Out], so fields the native
 * dialog writes are marshalled back into the caller's instance.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
public class OpenFileDlg : ChinarFileDlog
{
}

public class OpenFileDialog
{
    /// <summary>
    /// With SetLastError set, the error code of a failed call can be read through
    /// Marshal.GetLastWin32Error.
    /// </summary>
    [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
    public static extern bool GetOpenFileName([In] [Out] OpenFileDlg ofd);
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
public class SaveFileDlg : ChinarFileDlog
{
}

public class SaveFileDialog
{
    [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
    public static extern bool GetSaveFileName([In] [Out] SaveFileDlg ofd);
}
