/*
 * Returns the house-related file and folder paths through static methods. Each method reads the
 * matching VirtualCCHelper member when it is called, so any change there shows up here.
 * StreamingAssetsPath builds its value from Application.dataPath instead.
 */
using UnityEngine;

public class PathManager
{
    public PathManager():base()
    {
        
    }

    public static string HouseTmpPath()
    {
        return Assets.Scripts.Comm.VirtualCCHelper.HouseTmpPath;
    }

    public static string ReportPicPath() {
        return Assets.Scripts.Comm.VirtualCCHelper.HouseReportPicPath;
    }

    public static string HouseCachePath()
    {
        return Assets.Scripts.Comm.VirtualCCHelper.HouseCachePath;
    }

    public static string MatMinPath() {
        return Assets.Scripts.Comm.VirtualCCHelper.HouseMatMinPath;
    }

    public static string MatPath() {
        return Assets.Scripts.Comm.VirtualCCHelper.HouseMatPath;
    }

    public static string HouseTmpDownloadPath()
    {
        return Assets.Scripts.Comm.VirtualCCHelper.HouseTmpDownloadPath;
    }

    public static string AddressDir()
    {
        return Assets.Scripts.Comm.VirtualCCHelper.HouseAddressDir;
    }

    public static string RealPhotoPath() {
        return Assets.Scripts.Comm.VirtualCCHelper.HouseRealPhotoPath;
    }

    public static string AddressFilePath()
    {
        return Assets.Scripts.Comm.VirtualCCHelper.HouseAddressFilePath;
    }

    public static string LogoPath() {
        return Assets.Scripts.Comm.VirtualCCHelper.HouseLogoPath;
    }

    public static string CustomTextureDir() {
        return Assets.Scripts.Comm.VirtualCCHelper.HouseCustomTexturePath;
    }

    public static string CustomTextureMinDir() {
        return Assets.Scripts.Comm.VirtualCCHelper.HouseCustomTextureMinPath;
    }

    public static string ExportObjPath()
    {
        return Assets.Scripts.Comm.VirtualCCHelper.HouseExportObjPath;
    }

    public static string VtextPath() {
        return Assets.Scripts.Comm.VirtualCCHelper.HouseVtextPath;
    }

    /// <summary>
    /// The suffix matches the Android layout, where dataPath is the APK, but it is added on every
    /// platform.
    /// </summary>
    public static string StreamingAssetsPath() {
        // "!/assets/" is appended: a dataPath of "/data/app.apk" gives
        // "/data/app.apk!/assets/".
        return Application.dataPath + "!/assets/";
    }
}
