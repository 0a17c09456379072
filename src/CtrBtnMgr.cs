/*
 * Handles scene-level controls: Escape quits, Left Arrow loads the previous scene in build order,
 * and DoReload shows a confirmation object whose positive answer reloads the current scene. Awake
 * and each scene change first reset the static state shared through VirtualCCHelper. The
 * confirmation callback is subscribed only in DoReload, so an answer takes effect only after
 * DoReload has run.
 */
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CtrBtnMgr : MonoBehaviour
{

    /**
	 * the parent object that contains all the background objects
	 * like this when we get back the rendering is under control
	 */
    public GameObject Background;
    public GameObject ResetConfirmObject;
    private ResetConfirmManager resetConfirmManager;

    void Awake()
    {
        resetConfirmManager = ResetConfirmObject.GetComponent<ResetConfirmManager>();
        ResetConfirmObject.SetActive(false);
        CleanData();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            DoExit();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            CleanData();
            var scene = SceneManager.GetActiveScene().buildIndex - 1;
            // Clamping keeps the first scene from asking for index -1, so at index 0 the scene is
            // simply reloaded.
            scene = scene < 0 ? 0 : scene;
            SceneManager.LoadScene(scene);
        }
    }

    public void DoExit()
    {
        Application.Quit();
    }

    public void DoReload()
    {
        ResetConfirmObject.SetActive(true);
        if (resetConfirmManager == null)// 如果为空重新获取一次
        {
            resetConfirmManager = ResetConfirmObject.GetComponent<ResetConfirmManager>();
        }

        if (resetConfirmManager != null)
        {
            // Removing the handler before adding it keeps repeated DoReload calls from subscribing
            // twice, so one confirmation reloads only once.
            resetConfirmManager.OnResetConfirm -= OnResetConfirm;
            resetConfirmManager.OnResetConfirm += OnResetConfirm;
        }
    }

    private void OnResetConfirm(bool value)
    {
        if (value)
        {
            VirtualCCHelper.CmdType = CommandType.None;
            CleanData();
            VirtualCCHelper.JsonFileName = null;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    private void CleanData()
    {
        VirtualCCHelper.undoList.Clear();
        VirtualCCHelper.redoList.Clear();
        VirtualCCHelper.ReleationMap.Clear();
        VirtualCCHelper.ObjectScript.Clear();
        VirtualCCHelper.DrawTree = null;
        // The tree is replaced by a new root with Data -1 rather than emptied.
        VirtualCCHelper.DrawTree = new BoTree<int>()
        {
            Data = -1
        };
    }
}
