/*
 * Lets the user give a saved map a new name. showDialog keeps the chosen GALSARENMapInfo and
 * clears the input. OK closes the dialog, and renameItem then copies the map file and any .png
 * beside it to the new name and deletes the originals. It then stores the name in the map info,
 * saves VirtualCCHelper.MapDB as JSON and dispatches MS_Main_DataLoad.
 */
using System.IO;
using System.Text;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCMainRenameView : strange.extensions.mediation.impl.View
    {
        public GameObject dialogBgGameObject;
        public GameObject renameDialogGameObject;

        public GameObject nameInputFieldGameObject;

        public GALSARENMapInfo mapInfo;

        [CCInject]
        public MS_Main_DataLoad ms_Main_DataLoad { get; set; }

        internal void Init()
        {

        }

        public void showDialog(GALSARENMapInfo theMapInfo)
        {
            mapInfo = theMapInfo;

            dialogBgGameObject.SetActive(true);
            renameDialogGameObject.SetActive(true);

            nameInputFieldGameObject.GetComponent<InputField>().text = string.Empty;
        }

        public void onOkButtonClicked()
        {
            dialogBgGameObject.SetActive(false);
            renameDialogGameObject.SetActive(false);

            renameItem();
        }

        public void onCancelButtonClicked()
        {
            dialogBgGameObject.SetActive(false);
            renameDialogGameObject.SetActive(false);
        }

        public void renameItem()
        {
            string newName = nameInputFieldGameObject.GetComponent<InputField>().text;
            // The dialog is already closed by then, so an empty name just ends the rename with
            // nothing changed.
            if (string.IsNullOrEmpty(newName))
            {
                return;
            }
            string oldName = mapInfo.MapName;
            string srcPath = VirtualCCHelper.JsonFolderPath + oldName;
            string destPath = VirtualCCHelper.JsonFolderPath + newName;

            // File.Copy without overwrite throws when a file with the new name exists, before any
            // original is deleted.
            File.Copy(srcPath, destPath);

            string bmpPath = srcPath + ".png";
            if (File.Exists(bmpPath))
            {
                File.Copy(bmpPath, destPath + ".png");
            }

            FileInfo fileInfo = new FileInfo(srcPath);
            fileInfo.Delete();
            // FileInfo.Delete does nothing when the file is absent, so this also runs for maps
            // without an image.
            FileInfo fileInfobmp = new FileInfo(srcPath + ".png");
            fileInfobmp.Delete();

            mapInfo.MapName = newName;
            SyncMap();
            ms_Main_DataLoad.Dispatch();
        }

        /// <summary>
        /// FileMode.Create truncates an existing file, so the whole map list is rewritten; with a
        /// null MapDB nothing is saved.
        /// </summary>
        private void SyncMap()
        {
            Debug.Log("SyncMap");

            if (VirtualCCHelper.MapDB != null)
            {
                string jsonString = JsonUtility.ToJson(VirtualCCHelper.MapDB);
                string path = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMapFileName;
                FileStream fs = new FileStream(path, FileMode.Create);
                byte[] data = System.Text.Encoding.UTF8.GetBytes(jsonString);
                fs.Write(data, 0, data.Length);
                fs.Close();
            }
        }
    }
}
