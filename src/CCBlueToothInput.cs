/*
 * Bridges this GameObject to native measuring code. On Android it calls methods on the current
 * UnityPlayer activity through JNI; on iOS it calls functions linked into the app. It passes the
 * GameObject's name to native code, once in Start on Android and with every call on iOS.
 * ChangeBtnState and ReceiveData each take a single string, the shape of a native message sent to
 * a named GameObject.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CCBlueToothInput : MonoBehaviour
{
    public GameObject liangChiBaoButton;

    /// <summary>
    /// "__Internal" binds to functions statically linked into the iOS build, so these are called
    /// only inside IPhonePlayer checks.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void openLiangChiBao(string gameObjectName);

    [DllImport("__Internal")]
    private static extern void startMeasure(string gameObjectName);

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The using blocks release the JNI references to the UnityPlayer class and the
            // activity after each call.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("setBlueToothGameObject", gameObject.name);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The Android call and the iOS native call are each guarded by a platform check.
    /// </summary>
    public void onShowBlueToothButtonClicked()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("openLiangChiBao");
                }
            }
        }
        
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // iOS
            openLiangChiBao(gameObject.name);
        }
    }
    
    /// <summary>
    /// Starts a measurement through the Android or iOS native code, by platform.
    /// </summary>
    public void onStartMeasureButtonClicked()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("startMeasure");
                }
            }
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // iOS
            startMeasure(gameObject.name);
        }
    }
    
    
    // 当接收到连接到量尺设备的指令，消息为1或为0，为1时表示量尺已连接，为0时表示量尺未连接
    public void ChangeBtnState(string result)
    {
        if (liangChiBaoButton != null)
        {
            // Only the exact string "1" selects the connected icon. Any other value, including "0"
            // or null, shows the unconnected one.
            if (String.Compare(result, "1") == 0)
            {
                var sprite =
                    Resources.Load("Textures/Main/connect_measure_icon", typeof(Sprite)) as Sprite;
                // The button must carry an Image component; if the resource is missing,
                // Resources.Load yields null and the sprite is cleared.
                liangChiBaoButton.GetComponent<Image>().sprite =
                    sprite;
            }
            else
            {
                var sprite =
                    Resources.Load("Textures/Main/unconnect_measure_icon", typeof(Sprite)) as Sprite;
                liangChiBaoButton.GetComponent<Image>().sprite =
                    sprite;
            }
        }
        Debug.Log("CCBlueToothInput::ChangeBtnState" + result);
    }

    public void ReceiveData(string result)
    {
        // Searches all active InputFields and writes into the first focused one. If no field is
        // focused, the value is only logged.
        InputField[] inputfields = FindObjectsOfType<InputField>();
        foreach (var inputfield in inputfields)
        {
            if (inputfield.isFocused)
            {
                // The value is trimmed, its final character dropped, and the rest parsed as metres
                // and written as millimetres. For example, "1.25" plus one trailing character
                // shows "1250". An empty or non-numeric remainder makes Substring or double.Parse
                // throw.
                result = result.Trim();
                result = result.Substring(0, result.Length - 1);
                double metres = double.Parse(result);
                inputfield.text = (metres * 1000).ToString();
                break;
            }
        }
        // When a field was focused, this logs the trimmed and shortened string, since result was
        // reassigned above.
        Debug.Log("CCBlueToothInput::ReceiveData" + result);
    }
}
