/*
 * Runs the top toolbar's reload, save and back buttons. Reload and save only show confirmation
 * panels. A confirmed reset destroys the scene under the root group, clears the shared editing
 * state and asks the main view to reload its data. A confirmed save records the storage choice and
 * raises saveSignal for the mediator. Back raises returnSignal directly.
 */
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using Assets.Comm.Scripts;

namespace Assets.Scripts.Views
{
    public class CCSHTopManagerView : View
    {
        private GameObject ResetConfirmObject;

        private GameObject SaveConfirmObject;

        public Signal saveSignal = new Signal();

        public Signal returnSignal = new Signal();

        public Button reloadBtn;

        public Button saveBtn;

        public Button backBtn;

        internal void Init()
        {
            // The shared state is cleared before any button can be used, giving an empty undo
            // history and a fresh draw tree at startup.
            CleanData();

            reloadBtn.onClick.AddListener(DoReload);

            saveBtn.onClick.AddListener(DoSave);

            backBtn.onClick.AddListener(() => { returnSignal.Dispatch(); });

            ResetConfirmObject = VirtualSunHouseHelper.ResetConfirmObject;

            ResetConfirmManager resetConfirmManager = ResetConfirmObject.GetComponent<ResetConfirmManager>();
            if (resetConfirmManager == null)
            {
                resetConfirmManager = ResetConfirmObject.GetComponent<ResetConfirmManager>();
            }

            if (resetConfirmManager != null)
            {
                resetConfirmManager.OnResetConfirm += delegate (bool value)
                {
                    if (value)
                    {
                        VirtualSunHouseHelper.CmdType = SHCommandType.None;

                        // Destroys each child of the root group from last to first; Unity performs
                        // the destruction at the end of the frame, so these objects stay in the
                        // hierarchy while ReloadData runs below.
                        for (int i = VirtualSunHouseHelper.RootGroup.transform.childCount - 1; i >= 0; i--)
                        {
                            Object.Destroy(VirtualSunHouseHelper.RootGroup.transform.GetChild(i).gameObject);
                        }

                        CleanData();

                        VirtualSunHouseHelper.CCOpeEleSunHouseView.ReloadData();
                    }
                };
            }

            // The confirmation panels start hidden; DoReload and DoSave only show them.
            ResetConfirmObject.SetActive(false);

            SaveConfirmObject = VirtualSunHouseHelper.SaveConfirmObject;

            SaveConfirmManager saveConfirmManager = SaveConfirmObject.GetComponent<SaveConfirmManager>();

            if (saveConfirmManager == null)
            {
                saveConfirmManager = SaveConfirmObject.GetComponent<SaveConfirmManager>();
            }

            if (saveConfirmManager != null)
            {
                saveConfirmManager.OnSaveConfirm += delegate (bool value , bool isAdd)
                {
                    if (value)
                    {
                        // This is set before dispatching, so saveSignal listeners see the choice
                        // from this confirmation.
                        Assets.Comm.Scripts.SunHouseHelper.IsAddToWindowsStorage = isAdd;
                        saveSignal.Dispatch();
                    }
                };
            }

            SaveConfirmObject.SetActive(false);
        }

        internal void DoSave()
        {
            SaveConfirmObject.SetActive(true);
        }

        internal void DoReload()
        {
            ResetConfirmObject.SetActive(true);
        }

        /// <summary>
        /// Resets the shared editing state: it empties the undo and redo lists and both element
        /// maps, sets CCCenterView.Current to 0, and installs a new draw tree whose root holds -1.
        /// </summary>
        private void CleanData()
        {
            Debug.Log("Clean Data");
            VirtualSunHouseHelper.undoList.Clear();

            VirtualSunHouseHelper.redoList.Clear();

            VirtualSunHouseHelper.GALSARENReleationMap.Clear();

            VirtualSunHouseHelper.GALSARENObjectScript.Clear();

            VirtualSunHouseHelper.CCCenterView.Current = 0;

            VirtualSunHouseHelper.DrawTree = null;

            VirtualSunHouseHelper.DrawTree = new BoTree<int>()
            {
                Data = -1
            };
        }


        private void Update()
        {

        }
    }
}
