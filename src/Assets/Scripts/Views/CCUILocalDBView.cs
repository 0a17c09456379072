/*
 * Lists the files in the local JSON folder as clickable rows and remembers the clicked name. On
 * Load, it stores that name in VirtualCCHelper.JsonFileName, dispatches LoadSignal and slides the
 * panel off screen. Awake sets the shared VirtualCCHelper folder paths for each platform and wires
 * the Load and Cancel buttons. OnEnable rebuilds the list each time the panel is shown. The
 * selected name is the only state shared between a row click and the Load button.
 */
using DG.Tweening;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    public class CCUILocalDBView : View
    {
        public Signal LoadSignal = new Signal();
        /// <summary>
        /// Row template loaded in Awake; RefreshPanel makes one instance of it for each file in the
        /// JSON folder.
        /// </summary>
        private UnityEngine.Object _itemPrefab;
        public GameObject TargetGroup;
        /// <summary>
        /// Name of the last clicked row, taken from its label text. It is null until a row is
        /// clicked, which makes Load do nothing, and it keeps its value across refreshes.
        /// </summary>
        private string file;
        public GameObject LoadBtnObj;
        public GameObject CancelObj;
        public GameObject Background;

        void Awake()
        {
            // A failure loading the prefab or making the folders is only logged; the buttons get
            // their listeners either way.
            try
            {
                _itemPrefab = Resources.Load("Prefab/UI/Item", typeof(GameObject));
                
                if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
                {
                    string path = Application.dataPath;
                    // Drops the last path segment so the folders sit beside the data folder. For
                    // example, a dataPath of "C:/Game/Game_Data" becomes "C:/Game", which gives
                    // "C:/Game/LocalDB/".
                    path = path.Substring(0, path.LastIndexOf("/"));

                    VirtualCCHelper.JsonFolderPath = path + "/LocalDB/";
                    if (!System.IO.Directory.Exists(VirtualCCHelper.JsonFolderPath))
                        System.IO.Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath);

                    VirtualCCHelper.OrderFolderPath = path + "/OrderDB/";
                    if (!System.IO.Directory.Exists(VirtualCCHelper.OrderFolderPath))
                        System.IO.Directory.CreateDirectory(VirtualCCHelper.OrderFolderPath);

                    VirtualCCHelper.ConfigFolderPath = path + "/Config/";
                    if (!System.IO.Directory.Exists(VirtualCCHelper.ConfigFolderPath))
                        System.IO.Directory.CreateDirectory(VirtualCCHelper.ConfigFolderPath);
                }
                else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    string path = Application.dataPath;
                    path = path.Substring(0,path.LastIndexOf("/"));
                    VirtualCCHelper.JsonFolderPath = path + "/LocalDB/";
                    
                    if (!System.IO.Directory.Exists(VirtualCCHelper.JsonFolderPath))
                        System.IO.Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath);

                    VirtualCCHelper.OrderFolderPath = path + "/OrderDB/";
                    if (!System.IO.Directory.Exists(VirtualCCHelper.OrderFolderPath))
                        System.IO.Directory.CreateDirectory(VirtualCCHelper.OrderFolderPath);

                    VirtualCCHelper.ConfigFolderPath = path + "/Config/";
                    if (!System.IO.Directory.Exists(VirtualCCHelper.ConfigFolderPath))
                        System.IO.Directory.CreateDirectory(VirtualCCHelper.ConfigFolderPath);
                    
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    // Mobile platforms keep the same three folders under persistentDataPath
                    // instead. Any platform not listed here leaves the VirtualCCHelper paths as
                    // they were.
                    VirtualCCHelper.JsonFolderPath = Application.persistentDataPath + "/LocalDB/";
                    if (!System.IO.Directory.Exists(VirtualCCHelper.JsonFolderPath))
                        System.IO.Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath);

                    VirtualCCHelper.OrderFolderPath = Application.persistentDataPath + "/OrderDB/";
                    if (!System.IO.Directory.Exists(VirtualCCHelper.OrderFolderPath))
                        System.IO.Directory.CreateDirectory(VirtualCCHelper.OrderFolderPath);

                    VirtualCCHelper.ConfigFolderPath = Application.persistentDataPath + "/Config/";
                    if (!System.IO.Directory.Exists(VirtualCCHelper.ConfigFolderPath))
                        System.IO.Directory.CreateDirectory(VirtualCCHelper.ConfigFolderPath);

                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    VirtualCCHelper.JsonFolderPath = Application.persistentDataPath + "/LocalDB/";
                    if (!System.IO.Directory.Exists(VirtualCCHelper.JsonFolderPath))
                        System.IO.Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath);

                    VirtualCCHelper.OrderFolderPath = Application.persistentDataPath + "/OrderDB/";
                    if (!System.IO.Directory.Exists(VirtualCCHelper.OrderFolderPath))
                        System.IO.Directory.CreateDirectory(VirtualCCHelper.OrderFolderPath);

                    VirtualCCHelper.ConfigFolderPath = Application.persistentDataPath + "/Config/";
                    if (!System.IO.Directory.Exists(VirtualCCHelper.ConfigFolderPath))
                        System.IO.Directory.CreateDirectory(VirtualCCHelper.ConfigFolderPath);
                }
            }
            catch (Exception ex)
            {
                Debug.Log(ex.ToString());
            }

            var _loadBtn = LoadBtnObj.GetComponent<Button>();
            _loadBtn.onClick.AddListener(() => { DoLoadFile(_loadBtn); });

            var _cancelBtn = CancelObj.GetComponent<Button>();
            _cancelBtn.onClick.AddListener(() => { DoCancel(); });
        }

        internal void Init()
        {
            // Moves the panel to just past the top edge: with a screen height of 1080 and a panel
            // height of 400, the target local Y is 1080 + 200 + 10 = 1290. The 0.05 s tween makes
            // the hide almost instant, and the panel is deactivated only when the tween completes.
            GetComponent<RectTransform>().DOLocalMoveY(Screen.height + GetComponent<RectTransform>().sizeDelta.y * 0.5f + 10, 0.05f).OnComplete(() =>
            {
                this.gameObject.SetActive(false);
            });
        }

        private void DoCancel()
        {
            DoClose();
        }

        private void DoClose()
        {
            // Uses the same off-screen target as Init but animates over half a second. The
            // Background overlay is hidden together with the panel once the slide ends.
            GetComponent<RectTransform>().DOLocalMoveY(Screen.height + GetComponent<RectTransform>().sizeDelta.y * 0.5f + 10, 0.5f).OnComplete(() =>
            {
                Background.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        private void DoLoadFile(Button loadBtn)
        {
            if (file == null)
            {
                return;
            }
            // Only the bare file name is stored, not the folder path. It is set before Dispatch so
            // that LoadSignal listeners see the new name.
            VirtualCCHelper.JsonFileName = file;
            LoadSignal.Dispatch();
            DoCancel();
        }

        void OnEnable()
        {
            // Runs every time the panel becomes active, so the list reflects files added or
            // removed since it was last shown.
            RefreshPanel();
        }

        private void RefreshPanel()
        {
            // Clears the rows from the previous showing, walking from the last child down to the
            // first.
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }

            Resources.UnloadUnusedAssets();
            GC.Collect();

            DirectoryInfo folder = new DirectoryInfo(VirtualCCHelper.JsonFolderPath);
            int rowIndex = 0;
            // One row per file directly in the folder, in the order GetFiles returns them, so
            // subfolders are not listed. This loop variable hides the file field and does not
            // change it.
            foreach (FileInfo file in folder.GetFiles())
            {
                GameObject _item = Instantiate(_itemPrefab) as GameObject;
                _item.name = "Item-" + rowIndex.ToString();
                _item.transform.SetParent(TargetGroup.transform);
                _item.transform.localScale = Vector3.one;
                var text = _item.GetComponentInChildren<Text>();
                text.text = file.Name;
                var _button = _item.GetComponent<Button>();
                // Each listener captures its own button, so a click reports the row that was
                // clicked.
                _button.onClick.AddListener(() => { DoClick(_button); });
                rowIndex++;
            }
        }

        private void DoClick(Button button)
        {
            // The label holds the file name set in RefreshPanel, so the label text serves as the
            // selected file name.
            file = button.gameObject.GetComponentInChildren<Text>().text;
        }

        /// <summary>
        /// Reads a whole file as text. It returns the literal string "error" instead of throwing
        /// when no file exists at fullPath.
        /// </summary>
        string LoadFile(string fullPath)
        {
            FileInfo fileInfo = new FileInfo(fullPath);
            if (!fileInfo.Exists)
            {
                return "error";
            }
            StreamReader sr = null;
            sr = File.OpenText(fullPath);
            string fileContent = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            return fileContent;
        }
    }

}
