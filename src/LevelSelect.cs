/*
 * Switches scenes by build index. If an object named LoadMain exists, the switch goes through its
 * loading screen; otherwise the scene loads directly. PreLevel and NextLevel step one index from
 * the active scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelect : MonoBehaviour
{
    GameObject loadAsync;

    void Awake()
    {
        loadAsync = GameObject.Find("LoadMain");
    }

    public void JumpLevel(int _level)
    {
        // Looked up again on each call, so a LoadMain object that appeared after Awake is still
        // found.
        loadAsync = GameObject.Find("LoadMain");
        if (loadAsync == null)
        {
            Debug.LogError("Not Find LoadMain");
            SceneManager.LoadScene (_level);
            return;
        }
        Canvas canvas = loadAsync.GetComponent<Canvas>();
        // LoadingScene.Start hides this canvas, so it is shown here before the background load
        // begins.
        canvas.enabled = true;

        LoadingScene loadingCtrl = loadAsync.GetComponent<LoadingScene>();
        loadingCtrl.LoaderScene(_level);
    }

    public void PreLevel()
    {
        int level = SceneManager.GetActiveScene().buildIndex -  1;
        JumpLevel(level);
    }

    public void NextLevel()
    {
        int level = SceneManager.GetActiveScene().buildIndex + 1;
        JumpLevel(level);
    }
}
