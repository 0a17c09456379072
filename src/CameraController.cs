/*
 * Shows the first webcam's live feed on the renderer of the scene object named CameraTexture, and
 * saves screen snapshots as files. Start runs CallTheCamera, which asks for webcam permission and
 * then plays a WebCamTexture from the first device. CameraSStart runs GetTexture2D, which copies a
 * fixed screen rectangle into a texture, encodes it as PNG and writes it under
 * Application.dataPath/Resources. CameraRestart and CameraPause need webTex, which exists only
 * after permission was granted and a device was found.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public string deviceName;
    public WebCamTexture webTex;

    public GameObject objCameraController;
    public GameObject objAvatar;
    public string strTempTime = string.Empty;
    public GameObject ImgAtlas;
    // Use this for initialization
    void Start()
    {
        CameraStart();
    }

    // Update is called once per frame
    void Update()
    {
        if (strTempTime != string.Empty)
        {
        }
    }


    IEnumerator CallTheCamera()
    {
        // The coroutine waits here until the user answers the permission prompt.
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
        if (Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            WebCamDevice[] devices = WebCamTexture.devices;
            // With no device or no permission, webTex stays null.
            if (devices.Length > 0)
            {
                deviceName = devices[0].name;
                // The 400x300 size and 12 fps are requests to the device, not guarantees.
                webTex = new WebCamTexture(deviceName, 400, 300, 12);
                GameObject.Find("CameraTexture").GetComponent<Renderer>().material.mainTexture = webTex;
                webTex.Play();
            }
        }
    }

    IEnumerator GetTexture2D()
    {
        print(GameObject.Find("CameraTexture").transform.localPosition);
        // ReadPixels reads the current render target, so it waits until the frame has finished
        // rendering.
        yield return new WaitForEndOfFrame();
        Texture2D t =
            new Texture2D(
                GameObject.Find("CameraTexture").GetComponent<Renderer>().material.mainTexture.width,
                GameObject.Find("CameraTexture").GetComponent<Renderer>().material.mainTexture.height);
        // Copies the screen area that starts at pixel (15,177) and measures 406.5 by 281.6 into
        // the texture's origin. Mipmaps are not recalculated.
        t.ReadPixels(new Rect(15, 177, 406.5f, 281.6f), 0, 0, false);
        t.Apply();
        byte[] byt = t.EncodeToPNG();
        // The file name comes from the seconds since startup, so a Time.time of 12.5 writes
        // 12.5.jpg.
        strTempTime = (Time.time).ToString();
        print("11111:" + strTempTime);
        File.WriteAllBytes(Application.dataPath + "/Resources/" + strTempTime + ".jpg", byt);
        print("22222" + strTempTime);

        print("33333" + strTempTime);
        yield break;
    }

    private void CameraStart()
    {
        // The coroutine is started by its string name, so the name must match the method exactly.
        StartCoroutine("CallTheCamera");
    }

    public void CameraSStart()
    {
        StartCoroutine("GetTexture2D");
    }

    private void CameraRestart()
    {
        webTex.Play();
    }

    private void CameraPause()
    {
        webTex.Pause();
    }

    private void ClickCameraBtn()
    {
        objCameraController.SetActive(true);
    }
}
