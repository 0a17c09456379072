/*
 * Sets up the on-disk folder layout at startup and publishes each folder's path through static
 * fields on VirtualCCHelper and SunHouseHelper for the rest of the program. When the component
 * wakes, Awake resets VirtualCCHelper.LoadProductFlag and points the SunHouseHelper export paths
 * at their folders. It then empties a fixed set of working folders with DelectDir and rebuilds
 * every folder with InitAllPath and InitSunHouseFolder. The root is the folder above
 * Application.dataPath on Windows and macOS, and Application.persistentDataPath on Android and
 * iOS. The clearing reads the static path fields before InitAllPath assigns them in this call, so
 * it acts on whatever those fields held beforehand.
 */
using Assets.Comm.Scripts;
using Assets.Scripts.Comm;
using System;
using System.IO;
using UnityEngine;
/// <summary>
/// Keeps no state of its own. Everything it sets is static on other classes, so the paths stay in
/// place after this component is destroyed and are written again whenever another instance wakes on
/// a listed platform.
/// </summary>
public class InitPath : MonoBehaviour
{
	/// <summary>
	/// Unity calls this once per component instance, before any Start, so scripts that read the
	/// paths in Start see the values set here. A script whose own Awake runs first may still see
	/// the earlier values.
	/// </summary>
	private void Awake()
	{
		// Set before any folder work, so the flag is already false even if one of the steps below
		// throws.
		VirtualCCHelper.LoadProductFlag = false;
		// The export folders are set up first, and set up again after the clearing below, which
		// may remove them when the LocalDB folder is cleared.
		this.InitSunHouseFolder();
		// Each DelectDir call empties the named folder but leaves the folder itself. A null, empty
		// or missing path is skipped, because Directory.Exists returns false for it. These
		// VirtualCCHelper fields are read before InitAllPath assigns them in this call, so they
		// hold whatever they held when Awake began.
		InitPath.DelectDir(VirtualCCHelper.JsonFolderPath);
		InitPath.DelectDir(VirtualCCHelper.OrderFolderPath);
		InitPath.DelectDir(VirtualCCHelper.ConfigFolderPath);
		// Each PathManager call is evaluated at this point, and whatever folder it returns is
		// emptied as it stands now.
		InitPath.DelectDir(PathManager.HouseTmpPath());
		InitPath.DelectDir(PathManager.HouseCachePath());
		InitPath.DelectDir(PathManager.CustomTextureDir());
		InitPath.DelectDir(PathManager.MatPath());
		InitPath.DelectDir(PathManager.MatMinPath());
		InitPath.DelectDir(PathManager.ReportPicPath());
		InitPath.DelectDir(PathManager.ExportObjPath());
		InitPath.DelectDir(PathManager.HouseTmpDownloadPath());
		InitPath.DelectDir(PathManager.VtextPath());
		InitPath.DelectDir(PathManager.AddressDir());
		InitPath.DelectDir(PathManager.ExportObjPath());
		// From here on, the VirtualCCHelper path fields point at freshly ensured folders for the
		// current platform.
		this.InitAllPath();
		// Recreates ExportCCCmd and Export and assigns the same two strings as the first call,
		// since the root does not change within a run.
		this.InitSunHouseFolder();
	}

	/// <summary>
	/// Empties srcPath one level at a time: each subfolder is removed with its whole tree, each
	/// file is deleted, and srcPath itself stays. For example, a folder holding a.json and
	/// sub/b.png ends up empty but still present. If an entry cannot be deleted, the exception is
	/// logged and the loop ends, so later entries stay on disk and the caller is not told.
	/// </summary>
	public static void DelectDir(string srcPath)
	{
		// Checked outside the try, so a missing, null or empty path returns quietly without
		// logging anything.
		if (!Directory.Exists(srcPath))
		{
			return;
		}
		try
		{
			DirectoryInfo directoryInfo = new DirectoryInfo(srcPath);
			if (directoryInfo == null)
			{
				return;
			}
			// Lists only the direct children, files and subfolders together; depth is handled by
			// the recursive delete below.
			FileSystemInfo[] fileSystemInfos = directoryInfo.GetFileSystemInfos();
			for (int i = 0; i < fileSystemInfos.Length; i++)
			{
				FileSystemInfo fileSystemInfo = fileSystemInfos[i];
				// Subfolders are deleted with recursive set to true, which removes everything
				// beneath them; without it, Delete throws on a non-empty folder.
				if (fileSystemInfo is DirectoryInfo)
				{
					DirectoryInfo subDirectoryInfo = new DirectoryInfo(fileSystemInfo.FullName);
					if (subDirectoryInfo != null)
					{
						subDirectoryInfo.Delete(true);
					}
				}
				else if (!string.IsNullOrEmpty(fileSystemInfo.FullName))
				{
					// Any entry that is not a DirectoryInfo is treated as a plain file.
					File.Delete(fileSystemInfo.FullName);
				}
			}
		}
		catch (Exception ex)
		{
			// Logs the full exception text, stack trace included, to Unity's console. Nothing is
			// rethrown, so Awake carries on to the next call.
			Debug.LogError("error:" + ex.ToString());
		}
	}

	/// <summary>
	/// Chooses a root per platform, then assigns each VirtualCCHelper path field and creates its
	/// folder if absent. Every folder path ends with '/', so callers can append a file name
	/// directly, as HouseAddressFilePath does below. On WebGL and on any platform not listed,
	/// nothing is assigned or created, and the fields keep their earlier values.
	/// </summary>
	private void InitAllPath()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			string rootPath = Application.dataPath;
			// The root is the parent of Application.dataPath, found by cutting at the last '/'.
			// For example, 'D:/Proj/Assets' in the editor becomes 'D:/Proj', and
			// 'C:/Game/App_Data' in a player becomes 'C:/Game'. Unity reports this path with '/'
			// separators on Windows as well, which is why the search for '/' works there.
			rootPath = rootPath.Substring(0, rootPath.LastIndexOf("/"));
			// LocalDB is ensured first and the House folders below nest inside it.
			// Directory.CreateDirectory would also create a missing parent on its own.
			VirtualCCHelper.JsonFolderPath = rootPath + "/LocalDB/";
			if (!Directory.Exists(VirtualCCHelper.JsonFolderPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath);
			}
			VirtualCCHelper.OrderFolderPath = rootPath + "/OrderDB/";
			if (!Directory.Exists(VirtualCCHelper.OrderFolderPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.OrderFolderPath);
			}
			VirtualCCHelper.ConfigFolderPath = rootPath + "/Config/";
			if (!Directory.Exists(VirtualCCHelper.ConfigFolderPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.ConfigFolderPath);
			}
			// Only assigned, not created: the root is the parent of the data folder, so it already
			// exists.
			VirtualCCHelper.RootFolderPath = rootPath + "/";
			// All House folders sit under LocalDB. Whenever Awake runs again while JsonFolderPath
			// holds this LocalDB path, its DelectDir call removes them together with their
			// contents.
			VirtualCCHelper.HouseTmpPath = rootPath + "/LocalDB/HouseTmp/";
			if (!Directory.Exists(VirtualCCHelper.HouseTmpPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseTmpPath);
			}
			VirtualCCHelper.HouseTmpDownloadPath = rootPath + "/LocalDB/HouseTmpDownloadPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseTmpDownloadPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseTmpDownloadPath);
			}
			VirtualCCHelper.HouseAddressDir = rootPath + "/LocalDB/HouseAddressDir/";
			if (!Directory.Exists(VirtualCCHelper.HouseAddressDir))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseAddressDir);
			}
			VirtualCCHelper.HouseReportPicPath = rootPath + "/LocalDB/HouseReportPicPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseReportPicPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseReportPicPath);
			}
			VirtualCCHelper.HouseCachePath = rootPath + "/LocalDB/HouseCachePath/";
			if (!Directory.Exists(VirtualCCHelper.HouseCachePath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseCachePath);
			}
			VirtualCCHelper.HouseMatPath = rootPath + "/LocalDB/HouseMatPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseMatPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseMatPath);
			}
			VirtualCCHelper.HouseMatMinPath = rootPath + "/LocalDB/HouseMatMinPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseMatMinPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseMatMinPath);
			}
			VirtualCCHelper.HouseRealPhotoPath = rootPath + "/LocalDB/HouseRealPhotoPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseRealPhotoPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseRealPhotoPath);
			}
			// Only a file path is built here. Address.json itself is not created, and its folder
			// was ensured just above.
			VirtualCCHelper.HouseAddressFilePath = VirtualCCHelper.HouseAddressDir + "Address.json";
			VirtualCCHelper.HouseLogoPath = rootPath + "/LocalDB/HouseLogoPath/Logo.png";
			// HouseLogoPath names a file, so Path.GetDirectoryName strips 'Logo.png' to get the
			// folder to create. For example, '<root>/LocalDB/HouseLogoPath/Logo.png' gives
			// '<root>/LocalDB/HouseLogoPath'.
			string fullPath = Path.GetDirectoryName(VirtualCCHelper.HouseLogoPath);
			if (!Directory.Exists(fullPath))
			{
				Directory.CreateDirectory(fullPath);
			}
			VirtualCCHelper.HouseCustomTexturePath = rootPath + "/LocalDB/HouseCustomTexturePath/";
			if (!Directory.Exists(VirtualCCHelper.HouseCustomTexturePath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseCustomTexturePath);
			}
			VirtualCCHelper.HouseCustomTextureMinPath = rootPath + "/LocalDB/HouseCustomTextureMinPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseCustomTextureMinPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseCustomTextureMinPath);
			}
			VirtualCCHelper.HouseExportObjPath = rootPath + "/LocalDB/HouseExportObjPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseExportObjPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseExportObjPath);
			}
			VirtualCCHelper.HouseVtextPath = rootPath + "/LocalDB/HouseVtextPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseVtextPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseVtextPath);
			}
			VirtualCCHelper.HouseStreamAssetPath = rootPath + "/LocalDB/HouseStreamAssetPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseStreamAssetPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseStreamAssetPath);
			}
			// The folder on disk is named HouseAddPicPath, while the field is HouseAdPicPath.
			VirtualCCHelper.HouseAdPicPath = rootPath + "/LocalDB/HouseAddPicPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseAdPicPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseAdPicPath);
			}
		}
		else if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
		{
			string rootPath = Application.dataPath;
			// Same parent-of-dataPath rule as on Windows. In a macOS player, dataPath ends in
			// '.app/Contents', so the root is the app bundle folder and LocalDB is created inside
			// the bundle. In the editor it is the project folder.
			rootPath = rootPath.Substring(0, rootPath.LastIndexOf("/"));
			VirtualCCHelper.JsonFolderPath = rootPath + "/LocalDB/";
			if (!Directory.Exists(VirtualCCHelper.JsonFolderPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath);
			}
			VirtualCCHelper.OrderFolderPath = rootPath + "/OrderDB/";
			if (!Directory.Exists(VirtualCCHelper.OrderFolderPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.OrderFolderPath);
			}
			VirtualCCHelper.ConfigFolderPath = rootPath + "/Config/";
			if (!Directory.Exists(VirtualCCHelper.ConfigFolderPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.ConfigFolderPath);
			}
			VirtualCCHelper.RootFolderPath = rootPath + "/";
			VirtualCCHelper.HouseTmpPath = rootPath + "/LocalDB/HouseTmp/";
			if (!Directory.Exists(VirtualCCHelper.HouseTmpPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseTmpPath);
			}
			VirtualCCHelper.HouseTmpDownloadPath = rootPath + "/LocalDB/HouseTmpDownloadPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseTmpDownloadPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseTmpDownloadPath);
			}
			VirtualCCHelper.HouseAddressDir = rootPath + "/LocalDB/HouseAddressDir/";
			if (!Directory.Exists(VirtualCCHelper.HouseAddressDir))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseAddressDir);
			}
			VirtualCCHelper.HouseReportPicPath = rootPath + "/LocalDB/HouseReportPicPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseReportPicPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseReportPicPath);
			}
			VirtualCCHelper.HouseCachePath = rootPath + "/LocalDB/HouseCachePath/";
			if (!Directory.Exists(VirtualCCHelper.HouseCachePath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseCachePath);
			}
			// MatMin is ensured before Mat here, the reverse of the Windows order. The two are
			// sibling folders, so the order has no effect.
			VirtualCCHelper.HouseMatMinPath = rootPath + "/LocalDB/HouseMatMinPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseMatMinPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseMatMinPath);
			}
			VirtualCCHelper.HouseMatPath = rootPath + "/LocalDB/HouseMatPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseMatPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseMatPath);
			}
			VirtualCCHelper.HouseRealPhotoPath = rootPath + "/LocalDB/HouseRealPhotoPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseRealPhotoPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseRealPhotoPath);
			}
			VirtualCCHelper.HouseAddressFilePath = VirtualCCHelper.HouseAddressDir + "Address.json";
			VirtualCCHelper.HouseLogoPath = rootPath + "/LocalDB/HouseLogoPath/Logo.png";
			string fullPath = Path.GetDirectoryName(VirtualCCHelper.HouseLogoPath);
			if (!Directory.Exists(fullPath))
			{
				Directory.CreateDirectory(fullPath);
			}
			VirtualCCHelper.HouseCustomTexturePath = rootPath + "/LocalDB/HouseCustomTexturePath/";
			if (!Directory.Exists(VirtualCCHelper.HouseCustomTexturePath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseCustomTexturePath);
			}
			VirtualCCHelper.HouseCustomTextureMinPath = rootPath + "/LocalDB/HouseCustomTextureMinPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseCustomTextureMinPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseCustomTextureMinPath);
			}
			VirtualCCHelper.HouseExportObjPath = rootPath + "/LocalDB/HouseExportObjPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseExportObjPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseExportObjPath);
			}
			VirtualCCHelper.HouseVtextPath = rootPath + "/LocalDB/HouseVtextPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseVtextPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseVtextPath);
			}
			VirtualCCHelper.HouseStreamAssetPath = rootPath + "/LocalDB/HouseStreamAssetPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseStreamAssetPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseStreamAssetPath);
			}
			VirtualCCHelper.HouseAdPicPath = rootPath + "/LocalDB/HouseAddPicPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseAdPicPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseAdPicPath);
			}
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			// Application.persistentDataPath is used as the root as it is, with no trimming, so
			// every folder on Android ends up in the app's persistent storage.
			VirtualCCHelper.JsonFolderPath = Application.persistentDataPath + "/LocalDB/";
			if (!Directory.Exists(VirtualCCHelper.JsonFolderPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath);
			}
			VirtualCCHelper.OrderFolderPath = Application.persistentDataPath + "/OrderDB/";
			if (!Directory.Exists(VirtualCCHelper.OrderFolderPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.OrderFolderPath);
			}
			VirtualCCHelper.ConfigFolderPath = Application.persistentDataPath + "/Config/";
			if (!Directory.Exists(VirtualCCHelper.ConfigFolderPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.ConfigFolderPath);
			}
			// Carries the same trailing '/' as every other folder field, so file names can be
			// appended directly.
			VirtualCCHelper.RootFolderPath = Application.persistentDataPath + "/";
			VirtualCCHelper.HouseTmpPath = Application.persistentDataPath + "/LocalDB/HouseTmp/";
			if (!Directory.Exists(VirtualCCHelper.HouseTmpPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseTmpPath);
			}
			VirtualCCHelper.HouseTmpDownloadPath = Application.persistentDataPath + "/LocalDB/HouseTmpDownloadPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseTmpDownloadPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseTmpDownloadPath);
			}
			VirtualCCHelper.HouseAddressDir = Application.persistentDataPath + "/LocalDB/HouseAddressDir/";
			if (!Directory.Exists(VirtualCCHelper.HouseAddressDir))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseAddressDir);
			}
			VirtualCCHelper.HouseReportPicPath = Application.persistentDataPath + "/LocalDB/HouseReportPicPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseReportPicPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseReportPicPath);
			}
			VirtualCCHelper.HouseCachePath = Application.persistentDataPath + "/LocalDB/HouseCachePath/";
			if (!Directory.Exists(VirtualCCHelper.HouseCachePath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseCachePath);
			}
			VirtualCCHelper.HouseMatPath = Application.persistentDataPath + "/LocalDB/HouseMatPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseMatPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseMatPath);
			}
			VirtualCCHelper.HouseMatMinPath = Application.persistentDataPath + "/LocalDB/HouseMatMinPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseMatMinPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseMatMinPath);
			}
			VirtualCCHelper.HouseRealPhotoPath = Application.persistentDataPath + "/LocalDB/HouseRealPhotoPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseRealPhotoPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseRealPhotoPath);
			}
			VirtualCCHelper.HouseAddressFilePath = VirtualCCHelper.HouseAddressDir + "Address.json";
			VirtualCCHelper.HouseLogoPath = Application.persistentDataPath + "/LocalDB/HouseLogoPath/Logo.png";
			string fullPath = Path.GetDirectoryName(VirtualCCHelper.HouseLogoPath);
			if (!Directory.Exists(fullPath))
			{
				Directory.CreateDirectory(fullPath);
			}
			VirtualCCHelper.HouseCustomTexturePath = Application.persistentDataPath + "/LocalDB/HouseCustomTexturePath/";
			if (!Directory.Exists(VirtualCCHelper.HouseCustomTexturePath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseCustomTexturePath);
			}
			VirtualCCHelper.HouseCustomTextureMinPath = Application.persistentDataPath + "/LocalDB/HouseCustomTextureMinPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseCustomTextureMinPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseCustomTextureMinPath);
			}
			VirtualCCHelper.HouseExportObjPath = Application.persistentDataPath + "/LocalDB/HouseExportObjPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseExportObjPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseExportObjPath);
			}
			VirtualCCHelper.HouseVtextPath = Application.persistentDataPath + "/LocalDB/HouseVtextPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseVtextPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseVtextPath);
			}
			VirtualCCHelper.HouseStreamAssetPath = Application.persistentDataPath + "/LocalDB/HouseStreamAssetPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseStreamAssetPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseStreamAssetPath);
			}
			VirtualCCHelper.HouseAdPicPath = Application.persistentDataPath + "/LocalDB/HouseAddPicPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseAdPicPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseAdPicPath);
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// iOS takes the same persistentDataPath root as Android, with no trimming.
			VirtualCCHelper.JsonFolderPath = Application.persistentDataPath + "/LocalDB/";
			if (!Directory.Exists(VirtualCCHelper.JsonFolderPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath);
			}
			VirtualCCHelper.OrderFolderPath = Application.persistentDataPath + "/OrderDB/";
			if (!Directory.Exists(VirtualCCHelper.OrderFolderPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.OrderFolderPath);
			}
			VirtualCCHelper.ConfigFolderPath = Application.persistentDataPath + "/Config/";
			if (!Directory.Exists(VirtualCCHelper.ConfigFolderPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.ConfigFolderPath);
			}
			VirtualCCHelper.RootFolderPath = Application.persistentDataPath + "/";
			VirtualCCHelper.HouseTmpPath = Application.persistentDataPath + "/LocalDB/HouseTmp/";
			if (!Directory.Exists(VirtualCCHelper.HouseTmpPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseTmpPath);
			}
			VirtualCCHelper.HouseTmpDownloadPath = Application.persistentDataPath + "/LocalDB/HouseTmpDownloadPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseTmpDownloadPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseTmpDownloadPath);
			}
			VirtualCCHelper.HouseAddressDir = Application.persistentDataPath + "/LocalDB/HouseAddressDir/";
			if (!Directory.Exists(VirtualCCHelper.HouseAddressDir))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseAddressDir);
			}
			VirtualCCHelper.HouseReportPicPath = Application.persistentDataPath + "/LocalDB/HouseReportPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseReportPicPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseReportPicPath);
			}
			VirtualCCHelper.HouseCachePath = Application.persistentDataPath + "/LocalDB/HouseCachePath/";
			if (!Directory.Exists(VirtualCCHelper.HouseCachePath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseCachePath);
			}
			VirtualCCHelper.HouseMatMinPath = Application.persistentDataPath + "/LocalDB/HouseMatMinPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseMatMinPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseMatMinPath);
			}
			VirtualCCHelper.HouseRealPhotoPath = Application.persistentDataPath + "/LocalDB/HouseRealPhotoPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseRealPhotoPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseRealPhotoPath);
			}
			VirtualCCHelper.HouseAddressFilePath = VirtualCCHelper.HouseAddressDir + "Address.json";
			VirtualCCHelper.HouseLogoPath = Application.persistentDataPath + "/LocalDB/HouseLogoPath/Logo.png";
			string fullPath = Path.GetDirectoryName(VirtualCCHelper.HouseLogoPath);
			if (!Directory.Exists(fullPath))
			{
				Directory.CreateDirectory(fullPath);
			}
			// HouseMatPath is ensured later in this branch than in the others, after the logo
			// folder. No earlier step in the branch reads it.
			VirtualCCHelper.HouseMatPath = Application.persistentDataPath + "/LocalDB/HouseMatPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseMatPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseMatPath);
			}
			VirtualCCHelper.HouseCustomTexturePath = Application.persistentDataPath + "/LocalDB/HouseCustomTexturePath/";
			if (!Directory.Exists(VirtualCCHelper.HouseCustomTexturePath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseCustomTexturePath);
			}
			VirtualCCHelper.HouseCustomTextureMinPath = Application.persistentDataPath + "/LocalDB/HouseCustomTextureMinPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseCustomTextureMinPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseCustomTextureMinPath);
			}
			VirtualCCHelper.HouseExportObjPath = Application.persistentDataPath + "/LocalDB/HouseExportObjPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseExportObjPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseExportObjPath);
			}
			VirtualCCHelper.HouseVtextPath = Application.persistentDataPath + "/LocalDB/HouseVtextPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseVtextPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseVtextPath);
			}
			VirtualCCHelper.HouseStreamAssetPath = Application.persistentDataPath + "/LocalDB/HouseStreamAssetPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseStreamAssetPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseStreamAssetPath);
			}
			VirtualCCHelper.HouseAdPicPath = Application.persistentDataPath + "/LocalDB/HouseAddPicPath/";
			if (!Directory.Exists(VirtualCCHelper.HouseAdPicPath))
			{
				Directory.CreateDirectory(VirtualCCHelper.HouseAdPicPath);
			}
		}
		else if (Application.platform == RuntimePlatform.WebGLPlayer)
		{
		}
	}

	/// <summary>
	/// Builds two export folders, LocalDB/ExportCCCmd/ and LocalDB/Export/, under the same
	/// per-platform root as InitAllPath, creating them if absent, and stores their paths on
	/// SunHouseHelper. It works the root out again itself instead of reading VirtualCCHelper, which
	/// lets Awake call it before InitAllPath has run. On WebGL and on unlisted platforms it does
	/// nothing.
	/// </summary>
	private void InitSunHouseFolder()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			string rootPath = Application.dataPath;
			// Same trimming as InitAllPath: cutting 'D:/Proj/Assets' at its last '/' gives
			// 'D:/Proj', so the folders land in 'D:/Proj/LocalDB/'.
			rootPath = rootPath.Substring(0, rootPath.LastIndexOf("/"));
			// One local is reused for both folders. Each SunHouseHelper field is assigned right
			// after its folder has been ensured.
			string exportPath = rootPath + "/LocalDB/ExportCCCmd/";
			if (!Directory.Exists(exportPath))
			{
				Directory.CreateDirectory(exportPath);
			}
			SunHouseHelper.CCCmdExportPath = exportPath;
			exportPath = rootPath + "/LocalDB/Export/";
			if (!Directory.Exists(exportPath))
			{
				Directory.CreateDirectory(exportPath);
			}
			SunHouseHelper.CCFileExportPath = exportPath;
		}
		else if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
		{
			string rootPath = Application.dataPath;
			// Same trimming as on Windows: in a macOS player the root is the app bundle folder,
			// and in the editor the project folder.
			rootPath = rootPath.Substring(0, rootPath.LastIndexOf("/"));
			string exportPath = rootPath + "/LocalDB/ExportCCCmd/";
			if (!Directory.Exists(exportPath))
			{
				Directory.CreateDirectory(exportPath);
			}
			SunHouseHelper.CCCmdExportPath = exportPath;
			exportPath = rootPath + "/LocalDB/Export/";
			if (!Directory.Exists(exportPath))
			{
				Directory.CreateDirectory(exportPath);
			}
			SunHouseHelper.CCFileExportPath = exportPath;
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			// Takes persistentDataPath as the root directly, matching InitAllPath, so both export
			// folders sit inside the same LocalDB that JsonFolderPath names.
			string persistentDataPath = Application.persistentDataPath;
			string exportPath = persistentDataPath + "/LocalDB/ExportCCCmd/";
			if (!Directory.Exists(exportPath))
			{
				Directory.CreateDirectory(exportPath);
			}
			SunHouseHelper.CCCmdExportPath = exportPath;
			exportPath = persistentDataPath + "/LocalDB/Export/";
			if (!Directory.Exists(exportPath))
			{
				Directory.CreateDirectory(exportPath);
			}
			SunHouseHelper.CCFileExportPath = exportPath;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Identical to the Android branch. The export folders end up inside the app's
			// persistent storage under LocalDB.
			string persistentDataPath = Application.persistentDataPath;
			string exportPath = persistentDataPath + "/LocalDB/ExportCCCmd/";
			if (!Directory.Exists(exportPath))
			{
				Directory.CreateDirectory(exportPath);
			}
			SunHouseHelper.CCCmdExportPath = exportPath;
			exportPath = persistentDataPath + "/LocalDB/Export/";
			if (!Directory.Exists(exportPath))
			{
				Directory.CreateDirectory(exportPath);
			}
			SunHouseHelper.CCFileExportPath = exportPath;
		}
		else if (Application.platform == RuntimePlatform.WebGLPlayer)
		{
		}
	}
}
