/*
 * Puts a backdrop behind the 3D scene, either a live back-camera feed or a picked image, and saves
 * screenshots of the result. The mode panel starts Photograph or PickImage, and both feed
 * rawImage. ActiveRelatedObjects swaps the overlay controls and hides or shows the floor, the
 * environment models and the ToolView. Once camAvailable is set, Update keeps the feed's aspect,
 * mirroring and rotation in step. The exit button undoes all of this and disposes the camera
 * texture. CaptureScreen saves to the gallery on mobile or to a chosen file on desktop.
 */
using Design;
using FairyGUI;
using System.Collections;
using UnityEngine;
using Ctrl = Design.UILivePhotographView;
using UnityEngine.UI;
using System;
using System.IO;
using System.Runtime.InteropServices;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;

public class LivePhotographView : BaseView
{
    public Ctrl view;
    
    public GameObject environments;//环境模型
    public GameObject floor;//场景模型


    /// <summary>
    /// Target for the feed or picked image. When it is null, PickImage finds it on the first child
    /// of the LivePhotographCanvas object, while Photograph and ActiveRelatedObjects need it to be
    /// set already.
    /// </summary>
    public RawImage rawImage;
    private WebCamTexture webCamTexture;

    private AspectRatioFitter fit;
    /// <summary>
    /// Gates Update. It is set at the end of Photograph and never cleared here, so after exit
    /// Update relies on webCamTexture being null.
    /// </summary>
    private bool camAvailable;
    private bool hasSetFit;
    protected override void Awake()
    {
        view = Ctrl.CreateInstance();
        GRoot.inst.AddChild(view);
        Init();
        base.Awake();
    }

    private void Init()
    {
        camAvailable = false;
        //拍照模式按键
        view._modePanel._btnPhotograph.onClick.Add(() =>
        {
            if (Application.isMobilePlatform)
            {
                // The overlay switches at once, while the coroutine is still waiting for camera
                // permission.
                StartCoroutine(Photograph());   //获取摄像头权限
                ActiveRelatedObjects(true);

            }
            else
            {
                App.ShowMsg("非移动平台无法实时取景！");
            }
        });
        //导入模式按键
        view._modePanel._btnPickImage.onClick.Add(() =>
        {
            Action OnSuccess = () =>
            {
                
                ActiveRelatedObjects(true);
            };
            Action OnFail = () =>
            {
                Debug.LogError("Load Image Failed or Cancelled");
            };
            // The first argument caps the size the picked image is loaded at; the callbacks only
            // switch the overlay on or log a failure.
            PickImage(2248, OnSuccess, OnFail);
        });
        view._modePanel._btnClose.onClick.Add(()=> {
            HideView();
        });
        //拍照按键
        view._btnCaptureScreen.onClick.Add(() =>
        {
            StartCoroutine(CaptureScreen());
        });
        //退出拍照模式按键
        view._btnExit.onClick.Add(() =>
        {
            ActiveRelatedObjects(false);
            // Coroutines are stopped first so that a pending Photograph or CaptureScreen cannot
            // continue after exit. The camera is then stopped before its texture is destroyed, and
            // the field is cleared so Update skips the feed.
            StopAllCoroutines();
            HideView();

            // Restores the fixed landscape orientation that Photograph changed and the skybox
            // clear that PickImage changed.
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Camera.main.clearFlags = CameraClearFlags.Skybox;
            if (webCamTexture != null)
            {
                webCamTexture.Stop();
                UnityEngine.Object.Destroy(webCamTexture);
            }
            webCamTexture = null;
        });

        view._btnOpenAnim.onClick.Add(() =>
        {
            // Sends the toggle state as the lowercase string true or false.
            NotificationCenter.DefaultCenter().PostNotification(this, "DoRotation", view._btnOpenAnim.selected.ToString().ToLower());
        });
    }
    private void Start()
    {
        base.Start();
    }
    void Update()
    {
        if (!camAvailable)
        {
            return;
        }
        if (fit == null && rawImage != null)
        {
            fit = rawImage.gameObject.GetComponent<AspectRatioFitter>();
        }
        if (webCamTexture != null)
        {
              

            // The ratio is recomputed every frame from the live texture, so 1280 by 720 gives
            // about 1.78, and it is assigned only when it differs. EnvelopeParent covers the
            // parent and crops whatever overflows.
            float ratio = (float)webCamTexture.width / (float)webCamTexture.height;
            if (fit.aspectMode != AspectRatioFitter.AspectMode.EnvelopeParent)
                fit.aspectMode = AspectRatioFitter.AspectMode.EnvelopeParent;
            if (fit.aspectRatio != ratio)
                fit.aspectRatio = ratio;

            // A vertically mirrored feed is flipped with a negative Y scale. The image is then
            // counter-rotated by the reported angle, so a 90 degree feed gets -90 around Z.
            float scaleY = webCamTexture.videoVerticallyMirrored ? -1f : 1f;
            rawImage.rectTransform.localScale = new Vector3(1f, scaleY, 1f);

            int orient = -webCamTexture.videoRotationAngle;
            rawImage.rectTransform.localEulerAngles = new Vector3(0, 0, orient);
        }
    }
    protected override GComponent GetUIInstance()
    {
        return view;
    }

    //激活相关对象
    private void ActiveRelatedObjects(bool isActive)
    {
        // Without a rawImage, nothing is toggled and only an error is logged.
        if (rawImage == null)
        {
            Debug.LogError("Image renderer is null ");
            return;
        }
        // Switching on hides the mode panel, the floor and environment models and the ToolView,
        // and shows the capture controls; switching off reverses each of these.
        if (isActive)
        {
            rawImage.gameObject.SetActive(true);
            view._modePanel.visible = false;
            view._btnOpenAnim.visible = true;
            view._btnExit.visible = true;
            view._btnCaptureScreen.visible = true;
            if (floor != null)
                floor.SetActive(false);
            if (environments != null)
                environments.SetActive(false);
            UIManager<ToolView>.HideView();
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // On iPhone the image object is also turned 180 degrees about X, which flips it
                // vertically.
                rawImage.gameObject.transform.rotation = Quaternion.Euler(180, 0, 0);
            }
        }
        else
        {
            rawImage.gameObject.SetActive(false);
            view._btnOpenAnim.visible = false;
            view._modePanel.visible = true;
            view._btnExit.visible = false;
            view._btnCaptureScreen.visible = false;
            if (floor != null)
                floor.SetActive(true);
            if (environments != null)
                environments.SetActive(true);

            UIManager<ToolView>.ShowView();
           
        }
       
    }
    //拍照模式获取摄像头图像
    public IEnumerator Photograph()
    { 
        // Waits for the permission prompt; the camera is set up only when access is granted.
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);


        if (Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            Screen.orientation = ScreenOrientation.AutoRotation;

            // A feed left playing by an earlier call is stopped before a new texture replaces it.
            if (webCamTexture != null && webCamTexture.isPlaying)
            {
                webCamTexture.Stop();
            }
            int camNum = WebCamTexture.devices.Length;

            if (camNum < 1)
                yield break;
            // Get the last beck  camera.
            string backCamName = WebCamTexture.devices[camNum - 1].name;

            // The loop keeps the last device that is not front facing. With devices back and front
            // it picks the first, and with only front cameras it keeps the last device.
            for (int i = 0; i < camNum; i++)
            {
                if (!WebCamTexture.devices[i].isFrontFacing)
                {
                    backCamName = WebCamTexture.devices[i].name;
                }
            }

            // Requests screen-sized frames at 30 fps, and sets the wrap mode and the image's
            // texture before Play.
            webCamTexture = new WebCamTexture(backCamName, Screen.width, Screen.height, 30);
            webCamTexture.wrapMode = TextureWrapMode.Repeat;
            rawImage.texture = webCamTexture;
            webCamTexture.Play();
        }
        camAvailable = true;
    }
    /// <summary>
    /// 参照模式，拾取相片
    /// </summary>
    /// <param name="maxSize">Max size.</param>
    /// <param name="OnLoadSucceed">On load succeed.</param>
    /// <param name="OnLoadFailed">On load failed.</param>
    public void PickImage(int maxSize, Action OnLoadSucceed, Action OnLoadFailed)
    {
        if (rawImage == null)
        {
            // The lookup takes the first child of the LivePhotographCanvas object and adds a
            // RawImage to it when one is missing.
            GameObject go = GameObject.Find("LivePhotographCanvas").transform.GetChild(0).gameObject;
            rawImage = go.GetComponent<RawImage>();

            if (rawImage == null)
                rawImage = go.AddComponent<RawImage>();
            if (rawImage == null)
            {
                App.ShowMsg("无法找到渲染画布！");
                return;
            }
        }
        fit = rawImage.gameObject.GetComponent<AspectRatioFitter>();
        if (fit == null)
            fit = rawImage.gameObject.AddComponent<AspectRatioFitter>();
        if (Application.isMobilePlatform)
        { 
            Debug.LogError("@@@@@@@@@@@@@@@@@@@IsMobilePlatform");
            try
            {
              // A refused permission is reported as failure once the picker call returns; success
              // is reported in the callback after the texture is applied.
              NativeGallery.Permission permission = NativeGallery.GetImageFromGallery((path) =>
                {
                   
                    // A null path means the picker was cancelled, and neither callback runs.
                    if (path == null)
                        return;
                    // Create Texture from selected image
                    Texture texture = NativeGallery.LoadImageAtPath(path, maxSize, /* markTextureNonReadable */ true, /* generateMipmaps */ true, /* linearColorSpace */ false);
                    // FitInParent shows the whole image with letterboxing, unlike the cropping
                    // EnvelopeParent used for the live feed; an image 3000 by 4000 gets a ratio of
                    // 0.75.
                    fit.aspectMode =  AspectRatioFitter.AspectMode.FitInParent;
                    float ratio = (float)texture.width / (float)texture.height;
                    Screen.orientation = ScreenOrientation.AutoRotation;
                    // Clearing to a solid colour replaces the skybox; the exit button restores it.
                    Camera.main.clearFlags = CameraClearFlags.SolidColor;
                    fit.aspectRatio = ratio;
                    rawImage.texture = texture;
                    OnLoadSucceed();
                    App.ShowMsg("检测您正在使用移动设备，您可以旋转设备以适配屏幕！");
                }, "Select a PNG image", "image/png", maxSize);

                if (permission == NativeGallery.Permission.Denied)
                {
                    OnLoadFailed();
                }
            }
            catch (Exception arg)
            {
                // Any exception from the picker is only logged, and neither callback runs.
                Debug.LogError("@@@@@@@@@@@@@@PickImageError" + arg.Message);
            }
        }
        else
        {
            string path = OpenSelectPictureDialog();

            if (path == null)
            {
                OnLoadFailed();
                return;
            }

            string ext = Path.GetExtension(path);

            // The extension test is a case-sensitive substring match, so .png and .jpg pass while
            // .PNG or .jpeg go to the failure callback.
            if (!ext.Contains("png") && !ext.Contains("jpg"))
            {
                OnLoadFailed();
                return;
            }

            Texture texture = LoadImage(path);

            if (texture == null)
            {
                OnLoadFailed();
                return;
            }
           
            rawImage.texture = texture;

            fit.aspectMode = global::UnityEngine.UI.AspectRatioFitter.AspectMode.FitInParent;

            float ratio = (float)texture.width / (float)texture.height;

            fit.aspectRatio = ratio;

            Camera.main.clearFlags = CameraClearFlags.SolidColor;

            rawImage.texture = texture;
            OnLoadSucceed ();
        }
    }
    private Texture LoadImage(string filename)
    {
        // Reads the file through a file URL and returns the decoded texture once the request is
        // done.
        var www = new WWW("file://" + filename);
        while (!www.isDone) new WaitForSeconds(0.5f);
        return www.texture;
    }

    //截屏
    public IEnumerator CaptureScreen()
    {
        // Waiting for the end of the frame lets ReadPixels see the fully rendered frame.
        yield return new WaitForEndOfFrame();

        if (Application.isMobilePlatform)
        { 
            // On mobile the whole screen, UI included, is copied into an RGB texture, saved to the
            // app's gallery album under a timestamp name, and then destroyed.
            Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            tex.Apply();

            //Save
            string filename = $"{DateTime.Now:yyyyMMddHHmmssffff}.png";
            NativeGallery.SaveImageToGallery(tex, "阳光房", filename);
            UnityEngine.Object.Destroy(tex);
        }
        else
        {
            // On desktop only the 3DCamera is rendered, into a temporary render texture with a
            // 24-bit depth buffer. Output from other cameras is therefore not in the image.
            Camera camera = GameObject.Find("3DCamera").GetComponent<Camera>(); ;
            Rect rect = new Rect(Vector2.zero, new Vector2(Screen.width, Screen.height));
            RenderTexture rt = new RenderTexture(Screen.width, (int)rect.height, 24);
            camera.targetTexture = rt;
            camera.Render();
            RenderTexture.active = rt;
            Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGBA32, false);
            screenShot.ReadPixels(rect, 0, 0);
            screenShot.Apply();
            // The camera target and the active render texture are reset before the render texture
            // is destroyed, which returns the camera to drawing on screen.
            camera.targetTexture = null;
            RenderTexture.active = null; // added to avoid errors
            UnityEngine.Object.Destroy(rt);
            // The save dialog opens after rendering. A cancelled dialog returns null and nothing
            // is written, yet the saved message below is still shown.
            string path = SaveSavePictureDialog();
            byte[] bytes = screenShot.EncodeToPNG();
            if (path != null)
                System.IO.File.WriteAllBytes(path, bytes);
        }
        yield return new WaitForSeconds (0.1f);
        App.ShowMsg("已保存到相册或目标位置");
    }
    //打开图片
    public string OpenSelectPictureDialog()
    {
        OpenFileDlg pth = new OpenFileDlg();
        // The struct size and buffer lengths tell the native dialog how much it may write: up to
        // 256 characters for the full path and 64 for the title.
        pth.structSize = Marshal.SizeOf(pth);
        // In the filter, the description and the pattern are separated by a null character.
        pth.filter = "图片(*.png;*jpg)\0*.png;*.jpg";

        pth.file = new string(new char[256]);
        pth.maxFile = pth.file.Length;
        pth.fileTitle = new string(new char[64]);
        pth.maxFileTitle = pth.fileTitle.Length;
        // Starts in the Resources folder under the data path, with forward slashes turned into
        // backslashes.
        pth.initialDir = Application.dataPath.Replace("/", "\\") + "\\Resources";
        pth.title = "选择图片";
        pth.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000200 | 0x00000008;
        if (OpenFileDialog.GetOpenFileName(pth))
        {
            // On success the full selected path is read back from the file field. A cancelled
            // dialog returns null, which PickImage reports as failure.
            return pth.file;
        }
        return null;
    }
    //保存图片
    public string SaveSavePictureDialog()
    {
        SaveFileDlg pth = new SaveFileDlg();
        pth.structSize = Marshal.SizeOf(pth);
        pth.filter = "图片(*.png;*jpg)\0*.png;*.jpg";

        pth.file = new string(new char[256]);
        pth.maxFile = pth.file.Length;
        pth.fileTitle = new string(new char[64]);
        pth.maxFileTitle = pth.fileTitle.Length;
        pth.initialDir = Application.dataPath;
        pth.title = "保存图片";
        // PNG is set as the default extension, and the dialog starts in the data path.
        pth.defExt = "PNG";

        pth.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000200 | 0x00000008;
        if (SaveFileDialog.GetSaveFileName(pth))
        {
            string filepath = pth.file;//include path and file name, such as C:/xxx/xxx.png
            return filepath;
        }
        return null;
    }


}
