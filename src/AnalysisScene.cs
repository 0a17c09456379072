/*
 * An empty component with a public data string and empty Start, Update and ExitScene methods.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Aliyun.OSS;
using UnityEngine.SceneManagement;

public class AnalysisScene : MonoBehaviour
{
    public string data;

    void Start()
    {

    }

    void Update()
    {

    }

    public void ExitScene()
    {
    }
}
