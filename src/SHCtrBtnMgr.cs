using Assets.Scripts.Comm;
using UnityEngine;

/// <summary>
/// Resets the virtual sun house scene once the user confirms in a dialog, clearing the shared
/// static collections in VirtualSunHouseHelper.
/// </summary>
public class SHCtrBtnMgr : MonoBehaviour
{
    public GameObject Background;
    public GameObject ResetConfirmObject;
    private ResetConfirmManager resetConfirmManager;
    public Assets.Scripts.Views.CCOpeEleSunHouseView ccOpeEleSunHouseView;
    public Transform RootTransform;
    void Awake()
    {
        // The component is fetched before the dialog object is deactivated, so the dialog starts
        // hidden.
        resetConfirmManager = ResetConfirmObject.GetComponent<ResetConfirmManager>();
        ResetConfirmObject.SetActive(false);
        CleanData();
        if (resetConfirmManager == null)
        {
            resetConfirmManager = ResetConfirmObject.GetComponent<ResetConfirmManager>();
        }
        if(resetConfirmManager!=null)
        {
            // A true value means confirmed: clear the command type, destroy every child under
            // RootTransform, wipe the shared data, then reload the view.
            resetConfirmManager.OnResetConfirm += (value) =>
            {
                if (value)
                {
                    VirtualSunHouseHelper.CmdType = SHCommandType.None;
                    // Walks the children from the last index to the first.
                    for (var i = RootTransform.childCount-1; i>=0;i--)
                    {
                        Destroy(RootTransform.GetChild(i).gameObject);
                    }
                    CleanData();
                    ccOpeEleSunHouseView.ReloadData();
                }
            };
        }
    }

    /// <summary>
    /// 生成重置确认框
    /// </summary>
    public void DoReload()
    {
        // Only shows the dialog; the reset itself runs in the OnResetConfirm handler.
        ResetConfirmObject.SetActive(true);
    }
    private void CleanData()
    {
        VirtualSunHouseHelper.undoList.Clear();
        VirtualSunHouseHelper.redoList.Clear();
        VirtualSunHouseHelper.GALSARENReleationMap.Clear();
        VirtualSunHouseHelper.GALSARENObjectScript.Clear();
        VirtualSunHouseHelper.DrawTree = null;
        // Replaces the tree with a fresh root node holding -1.
        VirtualSunHouseHelper.DrawTree = new BoTree<int>() { Data=-1};
    }

}
