/*
 * Frames the frame shapes held in VirtualCCHelper.ReleationMap with the Camera on this GameObject,
 * then hands the framing result to an external handler through a URL. SetCamera takes a bounding
 * box over five frame type names, moves the camera to the box centre 10 units back and fits the
 * field of view, and stores the box size in widthM and heightM. SetDraw and the recursive Update
 * helpers switch off labels, bars, text and line renderers in the frame hierarchies. OpenURL
 * serialises ossPath with widthM and heightM as JSON, wraps it in JsonKShowData and opens
 * VirtualCCHelper.TargetScheme plus the escaped JSON. Init must run first, because it fetches
 * renderCamera and ossApi.
 */
using System;
using System.Collections.Generic;
using System.Security.Policy;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Assets.Scripts.Comm;
using System.IO;
using System.Linq;
using Random = UnityEngine.Random;


namespace Assets.Scripts.Views
{
    public class CCCaptureCameraView : strange.extensions.mediation.impl.View
    {
        //renderCamera
        private Camera renderCamera;
        //save object info
        private List<string> ossPath = new List<string>();
        // material
        public Material barMaterial;
        // texture
        public Texture2D barOriTexture;

        /// <summary>
        /// Static, so every instance shares it. CreateFolder overwrites the "Demo" default with a
        /// timestamp-plus-random name, and FolderPath is built from it.
        /// </summary>
        public static string folderName = "Demo";
        //save folder
        public static string FolderPath;

        // 目标进度
        public int targetProcess=0;

        // m每秒运动速度
        public float speed;
        // 进度条
        public Image process;

        // 进度百分比
        public Text indicator;
        // lable
        public Text label;

        // 当前进度
        private float currentAmout;

        //message center
        public Text MessageCenter;
        //OssApi
        private OssApi ossApi = null;
        //GameObject
        public GameObject Progress;
        public GameObject SendBtnObject;
        //CloseBtn
        public Button CloseBtn;
        //renderMode
        private RenderMode renderMode;
        //renderLevel
        private KShowRenderLevel renderLevel = KShowRenderLevel.Middle;
        //width and height
        private float widthM = 0;
        /// <summary>
        /// SetCamera sets widthM and heightM and OpenURL reads them. If SetCamera has not run
        /// before OpenURL, the payload carries the initial 0 sizes.
        /// </summary>
        private float heightM = 0;
        /// <summary>
        /// Called from CCCaptureCameraViewMediator.OnRegister. It fetches the OssApi singleton and
        /// the Camera on this GameObject, resets barMaterial's texture to barOriTexture, and starts
        /// with the Progress object hidden.
        /// </summary>
        internal void Init()
        {
            ossApi = OssApi.GetInstance();
            //add listener
            renderCamera = this.GetComponent<Camera>();
            barMaterial.mainTexture = barOriTexture;
            Progress.SetActive(false);
        }


        // set camera position and fieldofview
        private void SetCamera()
        {
            if (renderCamera != null)
            {
                renderCamera = this.GetComponent<Camera>();
            }
            // The bounds start at zero rather than at the first frame, so the box always contains
            // the origin. For example, one Frame at P1M (1, 1) with WidthM 2 and HeightM 3 gives
            // minX 0, maxX 3, minY 0 and maxY 4, so width 3, height 4 and centre (1.5, 2).
            float minX = 0;
            float maxX = 0;
            float minY = 0;
            float maxY = 0;

            //counter the widthM and heightM
            foreach (var item in VirtualCCHelper.ReleationMap)
            {
                if (item.Value.TypeName == "Frame")
                {
                    if (item.Value.P1M.x < minX)
                    {
                        minX = item.Value.P1M.x;
                    }
                    if (item.Value.P1M.y < minY)
                    {
                        minY = item.Value.P1M.y;
                    }
                    if ((item.Value.P1M.x + item.Value.WidthM) > maxX)
                    {
                        maxX = item.Value.P1M.x + item.Value.WidthM;
                    }
                    if ((item.Value.P1M.y + item.Value.HeightM) > maxY)
                    {
                        maxY = (item.Value.P1M.y + item.Value.HeightM);
                    }
                }
                // A FrameBEW's extent uses BEWWidthM and MaxHeight in place of WidthM and HeightM.
                if (item.Value.TypeName == "FrameBEW")
                {
                    FrameBEW frameBEW = item.Value as FrameBEW;
                    if (frameBEW.P1M.x < minX)
                    {
                        minX = frameBEW.P1M.x;
                    }
                    if (frameBEW.P1M.y < minY)
                    {
                        minY = frameBEW.P1M.y;
                    }
                    if ((frameBEW.P1M.x + frameBEW.BEWWidthM) > maxX)
                    {
                        maxX = (frameBEW.P1M.x + frameBEW.BEWWidthM);
                    }
                    if ((frameBEW.P1M.y + frameBEW.MaxHeight) > maxY)
                    {
                        maxY = (frameBEW.P1M.y + frameBEW.MaxHeight);
                    }
                }
                if (item.Value.TypeName == "FrameTR")
                {
                    FrameTR frameTR = item.Value as FrameTR;
                    if (frameTR.P1M.x < minX)
                    {
                        minX = frameTR.P1M.x;
                    }
                    if (frameTR.P1M.y < minY)
                    {
                        minY = frameTR.P1M.y;
                    }
                    if ((frameTR.P1M.x + frameTR.WidthM) > maxX)
                    {
                        maxX = (frameTR.P1M.x + frameTR.WidthM);
                    }
                    // The top of a FrameTR is HeightM plus TriagnelHeightM, so the triangle above
                    // the body falls inside the box.
                    if ((frameTR.P1M.y + frameTR.HeightM+frameTR.TriagnelHeightM) > maxY)
                    {
                        maxY = (frameTR.P1M.y + frameTR.HeightM + frameTR.TriagnelHeightM);
                    }
                }
                if (item.Value.TypeName == "FrameSA")
                {
                    FrameSA frameSA = item.Value as FrameSA;
                    if (frameSA.P1M.x < minX)
                    {
                        minX = frameSA.P1M.x;
                    }
                    if (frameSA.P1M.y < minY)
                    {
                        minY = frameSA.P1M.y;
                    }
                    if ((frameSA.P1M.x + frameSA.WidthM) > maxX)
                    {
                        maxX = (frameSA.P1M.x + frameSA.WidthM);
                    }
                    // FrameSA, and FrameCA below, likewise add ArcHeightM above HeightM.
                    if ((frameSA.P1M.y + frameSA.HeightM+frameSA.ArcHeightM) > maxY)
                    {
                        maxY = (frameSA.P1M.y + frameSA.HeightM + frameSA.ArcHeightM);
                    }
                }
                if (item.Value.TypeName == "FrameCA")
                {
                    FrameCA framCA = item.Value as FrameCA;
                    if (framCA.P1M.x < minX)
                    {
                        minX = framCA.P1M.x;
                    }
                    if (framCA.P1M.y < minY)
                    {
                        minY = framCA.P1M.y;
                    }
                    if ((framCA.P1M.x + framCA.WidthM) > maxX)
                    {
                        maxX = (framCA.P1M.x + framCA.WidthM);
                    }
                    if ((framCA.P1M.y + framCA.HeightM + framCA.ArcHeightM) > maxY)
                    {
                        maxY = (framCA.P1M.y + framCA.HeightM + framCA.ArcHeightM);
                    }
                }
            }
            // These sizes are kept for OpenURL, which sends them along with the image paths.
            widthM = maxX - minX;
            heightM = maxY - minY;
            Vector2 objectMid = new Vector2(minX + (maxX - minX) * 0.5f, minY + (maxY - minY) * 0.5f);
            // The camera sits at the box centre at z -10. The field-of-view formulas below divide
            // by that same distance of 10.
            transform.localPosition = new Vector3(objectMid.x, objectMid.y, -10f);
            if (renderMode == RenderMode.OfflineRernder)
            {
                // Vertical FOV is 2 * atan(max(height, width / aspect) / 2 / 10), so whichever
                // side is larger relative to the screen shape fills it. For example, width 4,
                // height 2 and aspect 2 give max(2, 2) = 2, atan(0.1) ≈ 5.71° and FOV ≈ 11.42°.
                renderCamera.fieldOfView = VirtualCCHelper.ConvertRadiansToDegrees((float)Math.Atan(Math.Max(maxY - minY, (maxX - minX) / renderCamera.aspect) * 0.5f / 10f)) * 2f;
            }
            else if (renderMode == RenderMode.SignalRernder)
            {
                // This is the same fit with 0.8 added to both sides as a margin. The example above
                // becomes max(2.8, 4.8 / 2) = 2.8, atan(0.14) ≈ 7.97° and FOV ≈ 15.94°.
                renderCamera.fieldOfView = VirtualCCHelper.ConvertRadiansToDegrees((float)Math.Atan(Math.Max(maxY - minY+0.8f, (maxX - minX+0.8f) / renderCamera.aspect) * 0.5f / 10f)) * 2f;
            }
        }
        //update gameobject and all its attach gameobject.
        private void UpdateGameObject(GameObject _obj, bool _value)
        {
            // A null object ends that branch of the recursion. GetComponentInChildren also
            // searches the object itself, so a LineRenderer in a descendant can be toggled here
            // and again when the recursion reaches its owner.
            if (_obj != null)
            {
                MeshRenderer meshR = _obj.GetComponent<MeshRenderer>();
                if (meshR != null)
                {
                    meshR.enabled = _value;
                }

                LineRenderer lineR = _obj.GetComponentInChildren<LineRenderer>();
                if (lineR != null)
                {
                    lineR.enabled = _value;
                }

                foreach (Transform child in _obj.transform)
                {
                    UpdateGameObject(child.gameObject, _value);
                }
            }
        }
        /// <summary>
        /// For every frame in ReleationMap, this hides the text meshes under its AttachObject and
        /// deactivates its bar info objects and dimension labels. Each type has its own label set:
        /// FrameBEW also hides hUpInfoLabel and vLeftInfoLabel, and FrameSA also hides
        /// ArcVBarInfoList. Labels and bars are deactivated with SetActive, while text only has its
        /// MeshRenderer disabled.
        /// </summary>
        private void SetDraw()
        {
            foreach (var item in VirtualCCHelper.ReleationMap)
            {
                if (item.Value.TypeName == "Frame")
                {
                    // The as cast yields null when the object is not of that type, and the null
                    // check then skips it.
                    Frame frame = item.Value as Frame;
                    if (frame != null)
                    {
                        UpdateAllText(frame.AttachObject.gameObject, false);
                        frame.HBarInfoList.ForEach(x => x.AttachObject.SetActive(false));
                        frame.VBarInfoList.ForEach(x => x.AttachObject.SetActive(false));
                        frame.hDownInfoLabel.AttachObject.SetActive(false);
                        frame.vRightInfoLabel.AttachObject.SetActive(false);
                    }
                }
                else if (item.Value.TypeName == "FrameBEW")
                {
                    FrameBEW frameBEW = item.Value as FrameBEW;
                    if (frameBEW != null)
                    {
                        UpdateAllText(frameBEW.AttachObject.gameObject, false);
                        frameBEW.HBarInfoList.ForEach(x => x.AttachObject.SetActive(false));
                        frameBEW.VBarInfoList.ForEach(x => x.AttachObject.SetActive(false));
                        frameBEW.hUpInfoLabel.AttachObject.SetActive(false);
                        frameBEW.hDownInfoLabel.AttachObject.SetActive(false);
                        frameBEW.vRightInfoLabel.AttachObject.SetActive(false);
                        frameBEW.vLeftInfoLabel.AttachObject.SetActive(false);
                    }
                }
                else if (item.Value.TypeName == "FrameTR")
                {
                    FrameTR frameTR = item.Value as FrameTR;
                    if (frameTR != null)
                    {
                        UpdateAllText(frameTR.AttachObject.gameObject, false);
                        frameTR.HBarInfoList.ForEach(x => x.AttachObject.SetActive(false));
                        frameTR.VBarInfoList.ForEach(x => x.AttachObject.SetActive(false));
                        frameTR.hDownInfoLabel.AttachObject.SetActive(false);
                        frameTR.vRightInfoLabel.AttachObject.SetActive(false);
                    }
                }
                else if (item.Value.TypeName == "FrameSA")
                {
                    FrameSA frameSA = item.Value as FrameSA;
                    if (frameSA != null)
                    {
                        UpdateAllText(frameSA.AttachObject.gameObject, false);
                        frameSA.HBarInfoList.ForEach(x => x.AttachObject.SetActive(false));
                        frameSA.VBarInfoList.ForEach(x => x.AttachObject.SetActive(false));
                        frameSA.ArcVBarInfoList.ForEach(x => x.AttachObject.SetActive(false));
                        frameSA.hDownInfoLabel.AttachObject.SetActive(false);
                        frameSA.vRightInfoLabel.AttachObject.SetActive(false);
                    }
                }
                else if (item.Value.TypeName == "FrameCA")
                {
                    FrameCA frameCA = item.Value as FrameCA;
                    if (frameCA != null)
                    {
                        UpdateAllText(frameCA.AttachObject.gameObject, false);
                        frameCA.HBarInfoList.ForEach(x => x.AttachObject.SetActive(false));
                        frameCA.VBarInfoList.ForEach(x => x.AttachObject.SetActive(false));
                        frameCA.hDownInfoLabel.AttachObject.SetActive(false);
                        frameCA.vRightInfoLabel.AttachObject.SetActive(false);
                    }
                }
            }
        }
        // update all lines
        private void UpdateAllLine(GameObject _obj, bool _value)
        {
            // Unlike UpdateGameObject, this has no null check, so _obj must be non-null. It
            // recurses into every child.
            LineRenderer lineR = _obj.GetComponentInChildren<LineRenderer>();
            if (lineR != null)
            {
                lineR.enabled = _value;
            }
            foreach (Transform child in _obj.transform)
            {
                UpdateAllLine(child.gameObject, _value);
            }
        }
        /// <summary>
        /// Each level disables the first TextMesh found in the object or below it. Because the
        /// recursion visits every child, each TextMesh in the hierarchy is reached when the
        /// recursion gets to its owner.
        /// </summary>
        private void UpdateAllText(GameObject _obj, bool _value)
        {
            TextMesh textMesh = _obj.GetComponentInChildren<TextMesh>();
            if (textMesh != null)
            {
                // Disables the MeshRenderer on the object that holds the TextMesh, which may be
                // a child.
                MeshRenderer meshR = textMesh.GetComponent<MeshRenderer>();
                if (meshR != null)
                {
                    meshR.enabled = _value;
                }
            }
            foreach (Transform child in _obj.transform)
            {
                UpdateAllText(child.gameObject, _value);
            }
        }
        /// <summary>
        /// Maps renderLevel to a scale factor that doubles per level: XLow 0.5, Low 1, Middle 2,
        /// Hight 4 and XHight 8, with 1 for any other value. With the field's Middle default it
        /// returns 2.
        /// </summary>
        private float GetRenderLevelScale()
        {
            float renderScaleXY = 1f;
            if (renderLevel == KShowRenderLevel.XLow)
            {
                renderScaleXY = 0.5f;
            }
            else if (renderLevel == KShowRenderLevel.Low)
            {
                renderScaleXY = 1f;
            }
            else if (renderLevel == KShowRenderLevel.Middle)
            {
                renderScaleXY = 2f;
            }
            else if (renderLevel == KShowRenderLevel.Hight)
            {
                renderScaleXY = 4f;
            }
            else if (renderLevel == KShowRenderLevel.XHight)
            {
                renderScaleXY = 8f;
            }
            else
            {
                renderScaleXY = 1f;
            }
            return renderScaleXY;
        }
        /// <summary>
        /// Maps renderLevel to a time value: XLow 0.1, Low 0.2, Middle 0.5, Hight 2 and XHight 5,
        /// with 0.5 for any other value, the same as Middle.
        /// </summary>
        private float GetRenderLevelTime()
        {
            float renderScaleTime = 0.5f;
            if (renderLevel == KShowRenderLevel.XLow)
            {
                renderScaleTime = 0.1f;
            }
            else if (renderLevel == KShowRenderLevel.Low)
            {
                renderScaleTime = 0.2f;
            }
            else if (renderLevel == KShowRenderLevel.Middle)
            {
                renderScaleTime = 0.5f;
            }
            else if (renderLevel == KShowRenderLevel.Hight)
            {
                renderScaleTime = 2f;
            }
            else if (renderLevel == KShowRenderLevel.XHight)
            {
                renderScaleTime = 5f;
            }
            else
            {
                renderScaleTime = 0.5f;
            }
            return renderScaleTime;
        }
        /// <summary>
        /// Builds a JSON payload for the current renderMode and opens it as a URL. Any exception
        /// while building or opening is logged and not rethrown, so callers such as SendToKShow
        /// carry on.
        /// </summary>
        private void OpenURL()
        {
            try
            {
                JsonKShowData jsonData = null;
                if (renderMode == RenderMode.OfflineRernder)
                {
                    // OfflineRernder sends the whole ossPath list with the sizes from SetCamera.
                    JsonKShowRenderData jsonKShowRenderData = new JsonKShowRenderData(ossPath,widthM,heightM);
                    string kShowRenderData = JsonUtility.ToJson(jsonKShowRenderData);
                    // GetType().ToString() gives the full type name including namespace. It is
                    // passed to JsonKShowData together with the inner JSON string.
                    jsonData = new JsonKShowData(jsonKShowRenderData.GetType().ToString(), kShowRenderData);
                }
                else if (renderMode == RenderMode.SignalRernder)
                {
                    // SignalRernder sends only the first path, and FirstOrDefault gives null when
                    // ossPath is empty.
                    JsonKShowSignalRenderData jsonKShowSignalRenderData = new JsonKShowSignalRenderData(ossPath.FirstOrDefault(), widthM, heightM);
                    string kShowSignalRenderData = JsonUtility.ToJson(jsonKShowSignalRenderData);
                    Debug.Log("jsonKShowSignalRenderData:" + kShowSignalRenderData);
                    jsonData = new JsonKShowData(jsonKShowSignalRenderData.GetType().ToString(), kShowSignalRenderData);
                }
                // Any renderMode other than the two handled leaves jsonData null, and nothing is
                // opened.
                if (jsonData == null)
                {
                    return;
                }
                string jsonString = JsonUtility.ToJson(jsonData);
                // The JSON is URL-escaped so its quotes and braces survive inside the URL after
                // TargetScheme.
                string jsonFile = VirtualCCHelper.TargetScheme + WWW.EscapeURL(jsonString);
                // Every platform branch makes the same Application.OpenURL call.
                if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
                {
                    Application.OpenURL(jsonFile);
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    // Android
                    Application.OpenURL(jsonFile);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    // iOS
                    Application.OpenURL(jsonFile);
                }
                else
                {
                    Application.OpenURL(jsonFile);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
        private void SetUI()
        {
            // currentAmout is a percentage from 0 to 100. For example, 57.9 shows as "57%" because
            // the int cast truncates, and it fills 0.579 of the bar.
            indicator.text = (int)currentAmout + "%";
            process.fillAmount = (currentAmout) / 100f;
        }
        /// <summary>
        /// Resamples source to the target size by reading GetPixelBilinear at normalised
        /// coordinates j / width and i / height. A target 4 pixels wide samples u = 0, 0.25, 0.5
        /// and 0.75. The source texture must be readable for GetPixelBilinear, and the result has
        /// no mipmaps.
        /// </summary>
        private Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
        {
            Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);
            float incX = 1.0f / targetWidth;//处理长宽相等时候的情况，而不是使用原图长宽作为参考进行缩放
            float incY = 1.0f / targetHeight;//处理长宽相等时候的情况，而不是使用原图长宽作为参考进行缩放
            for (int i = 0; i < result.height; ++i)
            {
                for (int j = 0; j < result.width; ++j)
                {
                    Color newColor = source.GetPixelBilinear((float)j / (float)result.width, (float)i / (float)result.height);
                    result.SetPixel(j, i, newColor);
                }
            }
            // Apply uploads the SetPixel changes to the GPU; without it the returned texture would
            // not show them.
            result.Apply();
            return result;
        }

        //create folder
        private void CreateFolder()
        {
            // The name is the current time formatted as yyyy-MMdd-HHmmss, a dash, and
            // Random.Range(1000, 9999). That integer overload excludes its upper bound, so the
            // number runs from 1000 to 9998.
            CCCaptureCameraView.folderName = string.Format("{0:yyyy-MMdd-HHmmss}", DateTime.Now) + "-" + Random.Range(1000, 9999).ToString();
            if (Application.platform == RuntimePlatform.WindowsPlayer ||
                    Application.platform == RuntimePlatform.WindowsEditor)
            {
                // On Windows the folder goes beside the data folder: the last segment of
                // Application.dataPath is cut off and LocalDB/ plus folderName is appended.
                string PathUri = Application.dataPath;
                PathUri = PathUri.Substring(0, PathUri.LastIndexOf("/"));
                FolderPath = PathUri + "/" + "LocalDB/" + CCCaptureCameraView.folderName + "/";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                // Android
                FolderPath = Application.persistentDataPath + "/" + "LocalDB/" + CCCaptureCameraView.folderName + "/";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // iOS
                FolderPath = Application.persistentDataPath + "/" + "LocalDB/" + CCCaptureCameraView.folderName + "/";
            }
            else
            {
                // Other platforms use the same parent-of-dataPath rule as Windows, while Android
                // and iOS above use persistentDataPath.
                string PathUri = Application.dataPath;
                PathUri = PathUri.Substring(0, PathUri.LastIndexOf("/"));
                FolderPath = PathUri + "/" + "LocalDB/" + CCCaptureCameraView.folderName + "/";
            }
            // CreateDirectory also creates the LocalDB parent when it does not exist yet.
            if (!Directory.Exists(FolderPath))
            {
                Directory.CreateDirectory(FolderPath);
            }
        }
        //delete folder
        private void DelFolder()
        {
            // Directory.Delete without the recursive flag removes only an empty folder and throws
            // IOException otherwise, so the folder's contents must be removed first.
            if (Directory.Exists(CCCaptureCameraView.FolderPath))
            {
                Directory.Delete(CCCaptureCameraView.FolderPath);
            }
        }
        /// <summary>
        /// Hides the send button and the progress display, then hands the payload off through
        /// OpenURL. Because OpenURL catches its own errors, the UI stays hidden even when opening
        /// fails.
        /// </summary>
        public void SendToKShow()
        {
            SendBtnObject.SetActive(false);
            Progress.SetActive(false);
            OpenURL();
        }
    }
}
