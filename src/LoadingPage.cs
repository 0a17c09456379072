/*
 * Loads a scene asynchronously in a coroutine and runs the given callback once the load has
 * finished and one more frame has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingPage : SingletonBehaviour<LoadingPage>
{
    AsyncOperation _operation;
    Action _onComplete;
    bool _loading = false;

    protected override void Awake()
    {
        base.Awake();

    }
    public void LoadSceneAsync(string sceneName, LoadSceneMode mode, Action onComplete)
    {
        _loading = true;
        _onComplete = onComplete;
        StartCoroutine(AsyncLoading(sceneName, mode));
    }

    IEnumerator AsyncLoading(string sceneName, LoadSceneMode mode)
    {
        // Keeps a local copy of the callback, so a later LoadSceneAsync that replaces _onComplete
        // does not change which callback this run invokes.
        Action onComplete = _onComplete;
        _operation = SceneManager.LoadSceneAsync(sceneName, mode);
        yield return _operation;
        // Waits one more frame so the callback runs after the new scene's first frame.
        yield return 0;
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
