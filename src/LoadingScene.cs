/*
 * Loads a scene in the background while a progress bar and percent text show the load. Scene
 * activation is held until the displayed value reaches 100. LevelSelect enables the canvas and
 * calls LoaderScene, and Start hides the canvas at first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;


public class LoadingScene : MonoBehaviour
{
    public Image processBar;
    public GameObject infoObject;

    Text info;
    AsyncOperation async = null;
    UInt32 _nowprocess = 0;

    // Use this for initialization
    void Start()
    {
        _nowprocess = 0;
        Canvas canvas = this.GetComponent<Canvas>();
        canvas.enabled = false;
        info = infoObject.GetComponent<Text>();
    }

    public void LoaderScene(int id)
    {
        StartCoroutine(loadScene(id));
    }

    public void LoaderScene(string name)
    {
        StartCoroutine(loadScene(name));
    }

    IEnumerator loadScene(int id)
    {
        async = SceneManager.LoadSceneAsync(id);
        // Holding activation lets Update choose the moment of the switch.
        async.allowSceneActivation = false;
        yield return async;
    }

    IEnumerator loadScene(string name)
    {
        async = SceneManager.LoadSceneAsync(name);
        async.allowSceneActivation = false;
        yield return async;
    }

    void Update()
    {
        if (async == null)
        {
            return;
        }

        UInt32 progress;

        // With activation held, the reported progress stops at 0.9, so 0.9 and above count as 100.
        if (async.progress < 0.9f)
        {
            progress = (UInt32)(async.progress * 100);
        }
        else
        {
            progress = 100;
        }

        if (_nowprocess < progress)
        {
            // The displayed value climbs 4 per frame toward the target. From 0 it needs at least
            // 25 frames, and since 100 is a multiple of 4 it lands exactly on 100.
            _nowprocess += 4;
        }

        processBar.fillAmount = (float)_nowprocess / 100;
        info.text = "加载进度：" + _nowprocess + "%";
        // The scene is activated only once the bar is full.
        if (_nowprocess == 100)
        {
            async.allowSceneActivation = true;
        }
    }
}
