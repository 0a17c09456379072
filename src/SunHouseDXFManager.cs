/*
 * Creates local folders under a LocalDB directory and stores their paths in shared static helpers.
 * It then makes sure a fixed list of DXF files exists locally and downloads any that are missing
 * from a remote folder. Awake sets up the folders before Start checks the files, so DXFPath is set
 * when FileExist and FileHandler read it. Downloads run one after another on the main thread
 * inside Start.
 */
using UnityEngine;

public class SunHouseDXFManager : MonoBehaviour
{
    /// <summary>
    /// Subfolder name with a trailing slash, used both in the remote URL and under DXFPath.
    /// </summary>
    public static string flodName = "SYBT/";
    /// <summary>
    /// Remote base folder; each file URL is foldUrl + flodName + file name.
    /// </summary>
    string foldUrl = "http://files.example/CAD/SunHouse/";
    private void Awake()
    {
        // Folder setup runs in Awake, so the paths are ready before any Start.
        InitFolder();
    }
    // Use this for initialization
    void Start ()
    {
        // Each file is checked and, if absent, downloaded synchronously. The frame is blocked
        // until the download completes or hits FileHandler's 10-second request timeout.
        LoadDxFFile("gaimao.dxf");
        LoadDxFFile("luamazhu_bujian1.dxf");
        LoadDxFFile("luomazhu_gaimao.dxf");
        LoadDxFFile("shuicao.dxf");
        LoadDxFFile("shuicao1.dxf");
        LoadDxFFile("dangshuiban.dxf");
        LoadDxFFile("x1luomazhu.dxf");
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    private void InitFolder()
    {
        // On desktop, the root is the parent of Application.dataPath; on Android and iOS it is
        // persistentDataPath. On other platforms this method sets no path.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
               Application.platform == RuntimePlatform.WindowsPlayer)
        {

            string path = Application.dataPath;
            // Drops the last path segment, e.g. "C:/Game/App_Data" becomes "C:/Game".
            path = path.Substring(0, path.LastIndexOf("/"));

            //初始化ExportCCCmd文件夹  
            string exportCCcmdPath = path + "/LocalDB/ExportCCCmd/";
            // CreateDirectory also creates a missing LocalDB parent.
            if (!System.IO.Directory.Exists(exportCCcmdPath))
            {
                System.IO.Directory.CreateDirectory(exportCCcmdPath);
            }
            // Stored in a shared static, so other code reads this folder from the helper.
            Assets.Comm.Scripts.SunHouseHelper.CCCmdExportPath = exportCCcmdPath;

            exportCCcmdPath = path + "/LocalDB/Export/";
            if (!System.IO.Directory.Exists(exportCCcmdPath))
            {
                System.IO.Directory.CreateDirectory(exportCCcmdPath);
            }
            // The Export folder is set up the same way and stored for file exports.
            Assets.Comm.Scripts.SunHouseHelper.CCFileExportPath = exportCCcmdPath;

            string dxfPath = path + "/LocalDB/DXF/";
            if (!System.IO.Directory.Exists(dxfPath))
            {
                System.IO.Directory.CreateDirectory(dxfPath);
            }
            // DXFPath ends with a slash, so FileHandler and FileExist can append flodName
            // directly.
            Assets.Comm.Scripts.SunHouseHelper.DXFPath = dxfPath;
            // RootFolderPath also keeps a trailing slash, pointing at the folder that holds
            // LocalDB.
            Assets.Scripts.Comm.VirtualSunHouseHelper.RootFolderPath = path + "/";
        }
        else if (Application.platform == RuntimePlatform.OSXEditor ||
               Application.platform == RuntimePlatform.OSXPlayer)
        {

            // macOS uses the same layout as Windows.
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf("/"));

            //初始化ExportCCCmd文件夹  
            string exportCCcmdPath = path + "/LocalDB/ExportCCCmd/";
            if (!System.IO.Directory.Exists(exportCCcmdPath))
            {
                System.IO.Directory.CreateDirectory(exportCCcmdPath);
            }
            Assets.Comm.Scripts.SunHouseHelper.CCCmdExportPath = exportCCcmdPath;
            exportCCcmdPath = path + "/LocalDB/Export/";
            if (!System.IO.Directory.Exists(exportCCcmdPath))
            {
                System.IO.Directory.CreateDirectory(exportCCcmdPath);
            }
            Assets.Comm.Scripts.SunHouseHelper.CCFileExportPath = exportCCcmdPath;

            string dxfPath = path + "/LocalDB/DXF/";
            if (!System.IO.Directory.Exists(dxfPath))
            {
                System.IO.Directory.CreateDirectory(dxfPath);
            }
            Assets.Comm.Scripts.SunHouseHelper.DXFPath = dxfPath;
            Assets.Scripts.Comm.VirtualSunHouseHelper.RootFolderPath = path + "/";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {

            // Android uses the writable persistent data folder directly, with the same three
            // subfolders.
            string path = Application.persistentDataPath;
            //初始化ExportCCCmd文件夹  
            string exportCCcmdPath = path + "/LocalDB/ExportCCCmd/";
            if (!System.IO.Directory.Exists(exportCCcmdPath))
            {
                System.IO.Directory.CreateDirectory(exportCCcmdPath);
            }
            Assets.Comm.Scripts.SunHouseHelper.CCCmdExportPath = exportCCcmdPath;

            exportCCcmdPath = path + "/LocalDB/Export/";
            if (!System.IO.Directory.Exists(exportCCcmdPath))
            {
                System.IO.Directory.CreateDirectory(exportCCcmdPath);
            }
            Assets.Comm.Scripts.SunHouseHelper.CCFileExportPath = exportCCcmdPath;

            string dxfPath = path + "/LocalDB/DXF/";
            if (!System.IO.Directory.Exists(dxfPath))
            {
                System.IO.Directory.CreateDirectory(dxfPath);
            }
            Assets.Comm.Scripts.SunHouseHelper.DXFPath = dxfPath;
            Assets.Scripts.Comm.VirtualSunHouseHelper.RootFolderPath = path + "/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // iOS uses the same layout as Android.
            string path = Application.persistentDataPath;
            //初始化ExportCCCmd文件夹  
            string exportCCcmdPath = path + "/LocalDB/ExportCCCmd/";
            if (!System.IO.Directory.Exists(exportCCcmdPath))
            {
                System.IO.Directory.CreateDirectory(exportCCcmdPath);
            }
            Assets.Comm.Scripts.SunHouseHelper.CCCmdExportPath = exportCCcmdPath;

            exportCCcmdPath = path + "/LocalDB/Export/";
            if (!System.IO.Directory.Exists(exportCCcmdPath))
            {
                System.IO.Directory.CreateDirectory(exportCCcmdPath);
            }
            Assets.Comm.Scripts.SunHouseHelper.CCFileExportPath = exportCCcmdPath;

            string dxfPath = path + "/LocalDB/DXF/";
            if (!System.IO.Directory.Exists(dxfPath))
            {
                System.IO.Directory.CreateDirectory(dxfPath);
            }
            Assets.Comm.Scripts.SunHouseHelper.DXFPath = dxfPath;
            Assets.Scripts.Comm.VirtualSunHouseHelper.RootFolderPath = path + "/";
        }
    }

    private void LoadDxFFile(string _value)
    {
        // Only missing files are fetched, so an existing file is never downloaded again.
        if (!FileExist(_value))
        {
            Debug.Log("File is not exits, ready to downloading");
            string _fileUrl = foldUrl + flodName + _value;
            // The file is saved as DXFPath + flodName + name, the same path FileExist checks. An
            // empty result means the download threw.
            string fileName = FileHandler.DownloadFile(_fileUrl, flodName, _value);
            if (!string.IsNullOrEmpty(fileName))
            {
                Debug.Log("downloading success, filename:" + _value);
            }
            else
            {
                Debug.Log("downloading fail");
            }
        }
    }

    private bool FileExist(string fileName)
    {
        System.IO.FileInfo file;

        // Built the same way as FileHandler's target path, so a file downloaded there is found on
        // the next run.
        string _path = Assets.Comm.Scripts.SunHouseHelper.DXFPath + flodName + fileName;
        file = new System.IO.FileInfo(_path);
        return file.Exists;
    }
}
