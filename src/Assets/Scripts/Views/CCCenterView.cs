/*
 * Saves the current drawing to disk and captures preview images of it, and also holds a scene-jump
 * coroutine and a bilinear texture scaler used by the capture routines. SavePhotograph writes the
 * undo list as text and, through SaveCapture, aims the capture camera at the combined bounds of
 * the frames in VirtualCCHelper.ReleationMap; a coroutine then renders that camera and writes a
 * small and a large PNG. SavePhotographWidthHeight writes a separate JSON file with the overall
 * drawing size in millimetres and a product ID taken from the same map. Both save methods do
 * nothing unless VirtualCCHelper.SaveToLocalDB is true. The text file is written at once, while
 * the PNGs are written only after the capture coroutine resumes at end of frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public partial class CCCenterView : View
    {
        #region 底层操作 获取状态

        /// <summary>
        /// 存储模型
        /// </summary>
        /// <param name="_path">路径</param>
        /// <param name="_fileName">文件名</param>
        private void SavePhotograph(string _path, string _fileName)
        {
            // This flag turns saving off globally; when it is false, neither the PNGs nor the
            // command file are produced.
            if (VirtualCCHelper.SaveToLocalDB == false)
                return;

            // The capture coroutine starts first but resumes only at end of frame, so the command
            // file below is complete before the images reach disk.
            SaveCapture(_path, _fileName);

            string fileName = _fileName;
            // The path is plain concatenation, so _path must already end with a directory
            // separator: "C:/out/" + "a" gives "C:/out/a".
            String fullPath = _path + fileName; //自定义的创建文件夹
            // FileMode.Create truncates an existing file of the same name, so each save replaces
            // the previous command list.
            FileStream fs = new FileStream(fullPath, FileMode.Create);

            string data = "";
            for (int i = 0; i < undoList.Count; i++)
            {
                // Every undo entry must implement ICCCmd, or the cast yields null and the call
                // throws. Each entry becomes "<id>---<payload>", in undo-list order.
                data = data + (undoList[i] as ICCCmd).GetCmdID() + "---" + (undoList[i] as ICCCmd).SaveToString();
                // A newline goes only between entries, so two commands give "id1---p1\nid2---p2"
                // with no trailing newline, and an empty undo list writes an empty file.
                if (i < undoList.Count - 1)
                {
                    data += "\n";
                }
            }

            // Encoding.UTF8.GetBytes adds no byte-order mark, so the file holds only the text.
            byte[] info = System.Text.Encoding.UTF8.GetBytes(data);
            fs.Write(info, 0, info.Length);
            if (fs != null)
            {
                fs.Close();
            }
        }

        private void SavePhotographWidthHeight(string _path, string _fileName)
        {
            if (VirtualCCHelper.SaveToLocalDB == false)
                return;
            if (captureCamera != null)
            {
                captureCamera = CaptureCameraObject.GetComponent<Camera>();
            }
            // The size comes from GetDrawWidthHeight, which scans the same map as the camera
            // framing but starts from its own bounds and recognises a different set of frame
            // types.
            DrawPictureParameter draw = GetDrawWidthHeight();
            string data = JsonUtility.ToJson(draw);
            byte[] ss = System.Text.Encoding.UTF8.GetBytes(data);
            // The name is the file stem plus "WHData" with no extension, so it sits beside the
            // command file and the two PNGs that share the stem.
            string fullPath = _path + _fileName + "WHData";
            FileStream fs = new FileStream(fullPath, FileMode.Create);
            fs.Write(ss, 0, ss.Length);
            if (fs != null)
            {
                fs.Close();
            }
        }

        private void SaveCapture(string _path, string _fileName)
        {
            // The thumbnail goes to "<name>.png" and the full-size capture to "<name>L.png".
            string fullPath = _path + _fileName + ".png";
            string fullPathForLarge = _path + _fileName + "L.png";

            // The camera must be positioned and its field of view set before the coroutine
            // renders, because CaptureTexture renders with whatever transform and field of view
            // the camera holds at that moment.
            SetCamera();

            // The rect is the full screen in pixels, so it sets both the render-texture size and
            // the area read back.
            StartCoroutine(CaptureTexture(captureCamera, new Rect(0, 0, Screen.width, Screen.height), fullPath,
                fullPathForLarge));
        }

        /// <summary>
        /// 设置专门绘图的摄像机参数
        /// </summary>
        private void SetCamera()
        {
            if (captureCamera != null)
            {
                captureCamera = CaptureCameraObject.GetComponent<Camera>();
            }
            // Because the bounds start at zero, the box always includes the world origin: frames
            // spanning x 1..3 still give minX 0 and maxX 3.
            float minX = 0f;
            float maxX = 0f;
            float minY = 0f;
            float maxY = 0f;

            GetMinMaxXY(ref minX, ref maxX, ref minY, ref maxY);

            Vector2 ref_downleft = new Vector2(minX, minY);

            // This is the midpoint of the box: min (0,0) and max (2,1.2) give (1,0.6).
            Vector2 tmpResult = new Vector2(ref_downleft.x + (maxX - minX) / 2.0f, ref_downleft.y + (maxY - minY) / 2.0f);

            // A z of -10 puts the camera 10 units from the drawing plane, and the 10.0f divisor in
            // the field-of-view formula relies on that distance. Because localPosition is used,
            // the parent's transform also applies.
            CaptureCameraObject.transform.localPosition = new Vector3(tmpResult.x, tmpResult.y, -10.0f);

            // The vertical half-extent to fit is the larger of the padded height and the padded
            // width divided by aspect, halved; 0.8 adds 0.4 on each side. Example: a 2 by 1.2 box
            // at aspect 1.6 gives max(2.0, 1.75) = 2.0, half 1.0, atan(1.0/10) ≈ 0.0997 rad, and
            // doubled after conversion that is about 11.4 degrees.
            captureCamera.fieldOfView = VirtualCCHelper.ConvertRadiansToDegrees((float)Math.Atan((Math.Max(maxY - minY + 0.8f, (maxX - minX + 0.8f) / captureCamera.aspect) / 2.0f) / 10.0f)) * 2.0f;
        }


        /// <summary>
        /// 取得中心X坐标和中心Y坐标
        /// </summary>
        /// <param name="minX"></param>
        /// <param name="maxX"></param>
        /// <param name="minY"></param>
        /// <param name="maxY"></param>
        private void GetMinMaxXY(ref float minX, ref float maxX, ref float minY, ref float maxY)
        {
            // This widens the caller's box by each frame's rectangle, starting from whatever
            // values the caller passes in. Entries whose TypeName matches none of the nine names
            // here are ignored. A TypeName that disagrees with the object's real class makes the
            // as-cast return null and the next line throw.
            foreach (KeyValuePair<int, CCBase> kv in VirtualCCHelper.ReleationMap)
            {
                // 计算取得每种图形绘图参数  
                if (kv.Value.TypeName == "Frame")
                {
                    // A plain Frame is read through the CCBase members P1M, WidthM and HeightM
                    // with no cast.
                    if (kv.Value.P1M.x < minX)
                        minX = kv.Value.P1M.x;
                    if (kv.Value.P1M.y < minY)
                        minY = kv.Value.P1M.y;

                    if ((kv.Value.P1M.x + kv.Value.WidthM) > maxX)
                        maxX = (kv.Value.P1M.x + kv.Value.WidthM);

                    if ((kv.Value.P1M.y + kv.Value.HeightM) > maxY)
                        maxY = (kv.Value.P1M.y + kv.Value.HeightM);

                    continue;
                }

                if (kv.Value.TypeName == "FrameUC")
                {
                    // 计算取得每种图形绘图参数
                    FrameUC tFrameUC = kv.Value as FrameUC;
                    if (tFrameUC.P1M.x < minX)
                        minX = tFrameUC.P1M.x;
                    if (tFrameUC.P1M.y < minY)
                        minY = tFrameUC.P1M.y;

                    if ((tFrameUC.P1M.x + tFrameUC.WidthM) > maxX)
                        maxX = (tFrameUC.P1M.x + tFrameUC.WidthM);

                    if ((tFrameUC.P1M.y + tFrameUC.HeightM) > maxY)
                        maxY = (tFrameUC.P1M.y + tFrameUC.HeightM);
                    // 计算取得每种图形绘图参数

                    continue;
                }
                
                if (kv.Value.TypeName == "FrameA")
                {
                    // 计算取得每种图形绘图参数
                    FrameA tFrameA = kv.Value as FrameA;
                    if (tFrameA.P1M.x < minX)
                        minX = tFrameA.P1M.x;
                    if (tFrameA.P1M.y < minY)
                        minY = tFrameA.P1M.y;

                    if ((tFrameA.P1M.x + tFrameA.WidthM) > maxX)
                        maxX = (tFrameA.P1M.x + tFrameA.WidthM);

                    if ((tFrameA.P1M.y + tFrameA.HeightM) > maxY)
                        maxY = (tFrameA.P1M.y + tFrameA.HeightM);
                    // 计算取得每种图形绘图参数

                    continue;
                }

                if (kv.Value.TypeName == "FrameTF")
                {
                    // 计算取得每种图形绘图参数
                    FrameTF tFrameTF = kv.Value as FrameTF;
                    if (tFrameTF.P1M.x < minX)
                        minX = tFrameTF.P1M.x;
                    if (tFrameTF.P1M.y < minY)
                        minY = tFrameTF.P1M.y;

                    if ((tFrameTF.P1M.x + tFrameTF.WidthM) > maxX)
                        maxX = (tFrameTF.P1M.x + tFrameTF.WidthM);

                    if ((tFrameTF.P1M.y + tFrameTF.HeightM) > maxY)
                        maxY = (tFrameTF.P1M.y + tFrameTF.HeightM);
                    // 计算取得每种图形绘图参数

                    continue;
                }

                if (kv.Value.TypeName == "FrameBEW")
                {
                    // 计算取得每种图形绘图参数
                    FrameBEW tFrameBEW = kv.Value as FrameBEW;
                    if (tFrameBEW.P1M.x < minX)
                        minX = tFrameBEW.P1M.x;
                    if (tFrameBEW.P1M.y < minY)
                        minY = tFrameBEW.P1M.y;

                    // FrameBEW uses BEWWidthM and MaxHeight in place of WidthM and HeightM for its
                    // extent.
                    if ((tFrameBEW.P1M.x + tFrameBEW.BEWWidthM) > maxX)
                        maxX = (tFrameBEW.P1M.x + tFrameBEW.BEWWidthM);

                    if ((tFrameBEW.P1M.y + tFrameBEW.MaxHeight) > maxY)
                        maxY = (tFrameBEW.P1M.y + tFrameBEW.MaxHeight);
                    // 计算取得每种图形绘图参数

                    continue;
                }

                if (kv.Value.TypeName == "FrameTR")
                {
                    // 计算取得每种图形绘图参数
                    FrameTR tFrameTR = kv.Value as FrameTR;
                    if (tFrameTR.P1M.x < minX)
                        minX = tFrameTR.P1M.x;
                    if (tFrameTR.P1M.y < minY)
                        minY = tFrameTR.P1M.y;

                    if ((tFrameTR.P1M.x + tFrameTR.WidthM) > maxX)
                        maxX = (tFrameTR.P1M.x + tFrameTR.WidthM);

                    // For FrameTR, TriagnelHeightM is added above HeightM, so the top edge
                    // includes the part stacked on the body.
                    if ((tFrameTR.P1M.y + tFrameTR.HeightM + tFrameTR.TriagnelHeightM) > maxY)
                        maxY = (tFrameTR.P1M.y + tFrameTR.HeightM + tFrameTR.TriagnelHeightM);
                    // 计算取得每种图形绘图参数
                    continue;
                }

                if (kv.Value.TypeName == "FrameSA")
                {
                    // 计算取得每种图形绘图参数
                    FrameSA tFrameSA = kv.Value as FrameSA;
                    if (tFrameSA.P1M.x < minX)
                        minX = tFrameSA.P1M.x;
                    if (tFrameSA.P1M.y < minY)
                        minY = tFrameSA.P1M.y;

                    if ((tFrameSA.P1M.x + tFrameSA.WidthM) > maxX)
                        maxX = (tFrameSA.P1M.x + tFrameSA.WidthM);

                    // For FrameSA, FrameCA and FrameCAS below, ArcHeightM is added above HeightM
                    // in the same way.
                    if ((tFrameSA.P1M.y + tFrameSA.HeightM + tFrameSA.ArcHeightM) > maxY)
                        maxY = (tFrameSA.P1M.y + tFrameSA.HeightM + tFrameSA.ArcHeightM);
                    // 计算取得每种图形绘图参数
                    continue;
                }

                if (kv.Value.TypeName == "FrameCA")
                {
                    // 计算取得每种图形绘图参数
                    FrameCA tFrameCA = kv.Value as FrameCA;
                    if (tFrameCA.P1M.x < minX)
                        minX = tFrameCA.P1M.x;
                    if (tFrameCA.P1M.y < minY)
                        minY = tFrameCA.P1M.y;

                    if ((tFrameCA.P1M.x + tFrameCA.WidthM) > maxX)
                        maxX = (tFrameCA.P1M.x + tFrameCA.WidthM);

                    if ((tFrameCA.P1M.y + tFrameCA.HeightM + tFrameCA.ArcHeightM) > maxY)
                        maxY = (tFrameCA.P1M.y + tFrameCA.HeightM + tFrameCA.ArcHeightM);
                    // 计算取得每种图形绘图参数
                    continue;
                }

                if (kv.Value.TypeName == "FrameCAS")
                {
                    // 计算取得每种图形绘图参数
                    FrameCAS tFrameCAS = kv.Value as FrameCAS;
                    if (tFrameCAS.P1M.x < minX)
                        minX = tFrameCAS.P1M.x;
                    if (tFrameCAS.P1M.y < minY)
                        minY = tFrameCAS.P1M.y;

                    if ((tFrameCAS.P1M.x + tFrameCAS.WidthM) > maxX)
                        maxX = (tFrameCAS.P1M.x + tFrameCAS.WidthM);

                    if ((tFrameCAS.P1M.y + tFrameCAS.HeightM + tFrameCAS.ArcHeightM) > maxY)
                        maxY = (tFrameCAS.P1M.y + tFrameCAS.HeightM + tFrameCAS.ArcHeightM);
                    // 计算取得每种图形绘图参数
                    continue;
                }
            }
        }

        private DrawPictureParameter GetDrawWidthHeight()
        {
            // The ±1000 seeds let the first frame replace them. With no matching frame, the width
            // comes out as (-1000 - 1000) * 1000 = -2,000,000, the height does the same, and
            // productID stays 666666.
            float minX = 1000;
            float maxX = -1000;
            float minY = 1000;
            float maxY = -1000;
            int productID = 666666;
            // Eight type names are recognised here, and FrameTF is not one of them. Each match
            // overwrites productID, so the last matching frame in dictionary enumeration order
            // sets it.
            foreach (KeyValuePair<int, CCBase> kv in VirtualCCHelper.ReleationMap)
            {
                // 计算取得每种图形绘图参数
                if (kv.Value.TypeName == "Frame")
                {
                    var tFrame = kv.Value as Frame;
                    if (tFrame != null)
                        productID = tFrame.ProductID;
                    if (kv.Value.P1M.x < minX)
                        minX = kv.Value.P1M.x;
                    if (kv.Value.P1M.y < minY)
                        minY = kv.Value.P1M.y;

                    if ((kv.Value.P1M.x + kv.Value.WidthM) > maxX)
                        maxX = (kv.Value.P1M.x + kv.Value.WidthM);

                    if ((kv.Value.P1M.y + kv.Value.HeightM) > maxY)
                        maxY = (kv.Value.P1M.y + kv.Value.HeightM);
                    // 计算取得每种图形绘图参数                   
                    continue;
                }

                if (kv.Value.TypeName == "FrameBEW")
                {
                    // 计算取得每种图形绘图参数
                    FrameBEW tFrameBEW = kv.Value as FrameBEW;
                    if (tFrameBEW != null)
                        productID = tFrameBEW.ProductID;
                    if (tFrameBEW.P1M.x < minX)
                        minX = tFrameBEW.P1M.x;
                    if (tFrameBEW.P1M.y < minY)
                        minY = tFrameBEW.P1M.y;

                    if ((tFrameBEW.P1M.x + tFrameBEW.BEWWidthM) > maxX)
                        maxX = (tFrameBEW.P1M.x + tFrameBEW.BEWWidthM);

                    if ((tFrameBEW.P1M.y + tFrameBEW.MaxHeight) > maxY)
                        maxY = (tFrameBEW.P1M.y + tFrameBEW.MaxHeight);
                    // 计算取得每种图形绘图参数

                    continue;
                }

                if (kv.Value.TypeName == "FrameTR")
                {
                    // 计算取得每种图形绘图参数
                    FrameTR tFrameTR = kv.Value as FrameTR;
                    if (tFrameTR != null)
                        productID = tFrameTR.ProductID;
                    if (tFrameTR.P1M.x < minX)
                        minX = tFrameTR.P1M.x;
                    if (tFrameTR.P1M.y < minY)
                        minY = tFrameTR.P1M.y;

                    if ((tFrameTR.P1M.x + tFrameTR.WidthM) > maxX)
                        maxX = (tFrameTR.P1M.x + tFrameTR.WidthM);

                    if ((tFrameTR.P1M.y + tFrameTR.HeightM + tFrameTR.TriagnelHeightM) > maxY)
                        maxY = (tFrameTR.P1M.y + tFrameTR.HeightM + tFrameTR.TriagnelHeightM);
                    // 计算取得每种图形绘图参数
                    continue;
                }

                if (kv.Value.TypeName == "FrameSA")
                {
                    // 计算取得每种图形绘图参数
                    FrameSA tFrameSA = kv.Value as FrameSA;
                    if (tFrameSA != null) productID = tFrameSA.ProductID;
                    if (tFrameSA.P1M.x < minX)
                        minX = tFrameSA.P1M.x;
                    if (tFrameSA.P1M.y < minY)
                        minY = tFrameSA.P1M.y;

                    if ((tFrameSA.P1M.x + tFrameSA.WidthM) > maxX)
                        maxX = (tFrameSA.P1M.x + tFrameSA.WidthM);

                    if ((tFrameSA.P1M.y + tFrameSA.HeightM + tFrameSA.ArcHeightM) > maxY)
                        maxY = (tFrameSA.P1M.y + tFrameSA.HeightM + tFrameSA.ArcHeightM);
                    // 计算取得每种图形绘图参数
                    continue;
                }

                if (kv.Value.TypeName == "FrameCA")
                {
                    // 计算取得每种图形绘图参数
                    FrameCA tFrameCA = kv.Value as FrameCA;
                    if (tFrameCA != null)
                        productID = tFrameCA.ProductID;
                    if (tFrameCA.P1M.x < minX)
                        minX = tFrameCA.P1M.x;
                    if (tFrameCA.P1M.y < minY)
                        minY = tFrameCA.P1M.y;

                    if ((tFrameCA.P1M.x + tFrameCA.WidthM) > maxX)
                        maxX = (tFrameCA.P1M.x + tFrameCA.WidthM);

                    if ((tFrameCA.P1M.y + tFrameCA.HeightM + tFrameCA.ArcHeightM) > maxY)
                        maxY = (tFrameCA.P1M.y + tFrameCA.HeightM + tFrameCA.ArcHeightM);
                    // 计算取得每种图形绘图参数
                    continue;
                }

                if (kv.Value.TypeName == "FrameCAS")
                {
                    // 计算取得每种图形绘图参数
                    FrameCAS tFrameCAS = kv.Value as FrameCAS;
                    if (tFrameCAS != null)
                        productID = tFrameCAS.ProductID;
                    if (tFrameCAS.P1M.x < minX)
                        minX = tFrameCAS.P1M.x;
                    if (tFrameCAS.P1M.y < minY)
                        minY = tFrameCAS.P1M.y;

                    if ((tFrameCAS.P1M.x + tFrameCAS.WidthM) > maxX)
                        maxX = (tFrameCAS.P1M.x + tFrameCAS.WidthM);

                    if ((tFrameCAS.P1M.y + tFrameCAS.HeightM + tFrameCAS.ArcHeightM) > maxY)
                        maxY = (tFrameCAS.P1M.y + tFrameCAS.HeightM + tFrameCAS.ArcHeightM);
                    // 计算取得每种图形绘图参数
                    continue;
                }


                if (kv.Value.TypeName == "FrameA")
                {
                    // 计算取得每种图形绘图参数
                    FrameA tFrameA = kv.Value as FrameA;
                    if (tFrameA != null)
                        productID = tFrameA.ProductID;
                    if (tFrameA.P1M.x < minX)
                        minX = tFrameA.P1M.x;
                    if (tFrameA.P1M.y < minY)
                        minY = tFrameA.P1M.y;

                    if ((tFrameA.P1M.x + tFrameA.WidthM) > maxX)
                        maxX = (tFrameA.P1M.x + tFrameA.WidthM);

                    if ((tFrameA.P1M.y + tFrameA.HeightM) > maxY)
                        maxY = (tFrameA.P1M.y + tFrameA.HeightM);
                    // 计算取得每种图形绘图参数

                    continue;
                }

                if (kv.Value.TypeName == "FrameUC")
                {
                    // 计算取得每种图形绘图参数
                    FrameUC tFrameUC = kv.Value as FrameUC;
                    if (tFrameUC != null)
                        productID = tFrameUC.ProductID;
                    if (tFrameUC.P1M.x < minX)
                        minX = tFrameUC.P1M.x;
                    if (tFrameUC.P1M.y < minY)
                        minY = tFrameUC.P1M.y;

                    if ((tFrameUC.P1M.x + tFrameUC.WidthM) > maxX)
                        maxX = (tFrameUC.P1M.x + tFrameUC.WidthM);

                    if ((tFrameUC.P1M.y + tFrameUC.HeightM) > maxY)
                        maxY = (tFrameUC.P1M.y + tFrameUC.HeightM);
                    // 计算取得每种图形绘图参数

                    continue;
                }
            }

            DrawPictureParameter draw;
            draw.produceID = productID;
            // The spans are multiplied by 1000: a span from 0.5 to 2.9 gives 2400.
            draw.totalWidthMM = (maxX - minX) * 1000;
            draw.totalHeightMM = (maxY - minY) * 1000;
            return draw;
        }

        #region 保存完整路径图片
        /// <summary>
        /// 保存完整路径图片
        /// </summary>
        /// <param name="mCamera">摄像机</param>
        /// <param name="mRect">要截图的位置</param>
        /// <param name="mSmallFileName">保存此图的名字</param>
        /// <returns></returns>
        IEnumerator CaptureTexture(Camera mCamera, Rect mRect, string mSmallFileName, string mLargeFileName)
        {
            // The bar material's current texture is kept so it can be put back once both PNGs are
            // written.
            Texture barOriTexture = barMaterial.mainTexture;
            //底图不加载
            if (VirtualCCHelper.ParaConfig.LoadGenTex == false)
            {
                // When LoadGenTex is false, the bar material's texture is blanked so the capture
                // is rendered without it.
                barMaterial.mainTexture = null;
            }

            // Waiting for end of frame lets the frame finish before the capture camera is rendered
            // off-screen.
            yield return new WaitForEndOfFrame();

            //初始化RenderTexture
            RenderTexture mRender = new RenderTexture((int)mRect.width, (int)mRect.height, 32);

            //设置摄相机的渲染目标为渲染纹理,
            //这样,摄相机拍摄到的画面绘制在渲染纹理上，而不是屏幕上
            mCamera.targetTexture = mRender;

            // Render draws the capture camera once, right now, into mRender instead of the screen.
            mCamera.Render();

            //RenderTexture.active和Camera.main.targetTexture，都设置为了RenderTexture之后，
            //Camera.main摄像机的画面绘制在RenderTexture上，
            //而RenderTexture在游戏窗口的GUI层显示。
            RenderTexture.active = mRender;

            //初始化Texture2D
            Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGBA32, false);

            // ReadPixels copies from RenderTexture.active, which is why that was set just before;
            // Apply then uploads the pixels.
            mTexture.ReadPixels(mRect, 0, 0);
            mTexture.Apply();

            // 释放相机，销毁渲染贴图
            mCamera.targetTexture = null;
            // The camera is detached so it renders normally again, and the render texture is
            // destroyed so each capture frees its GPU buffer.
            RenderTexture.active = null;
            Destroy(mRender);
            // Unity treats this yielded value as a one-frame wait, so the files are written on the
            // next frame.
            yield return mTexture;

            //写文件
            try
            {
                // The thumbnail is a quarter of the screen size in each axis: 1920x1080 becomes
                // 480x270.
                Texture2D smallTex = ScaleTexture(mTexture, (int)(0.25f * mRect.width), (int)(0.25f * mRect.height));

                byte[] bytes = smallTex.EncodeToPNG();

                System.IO.File.WriteAllBytes(mSmallFileName, bytes);

                byte[] byteLarges = mTexture.EncodeToPNG();

                System.IO.File.WriteAllBytes(mLargeFileName, byteLarges);
                // The bar texture is restored only after both files are written, so the capture
                // never contains it when LoadGenTex is false.
                barMaterial.mainTexture = barOriTexture;

                mTexture = null;
                byteLarges = null;

                // With the local references cleared, unloading unused assets and collecting let
                // the full-size texture's memory be reclaimed after each capture.
                Resources.UnloadUnusedAssets();
                 
                GC.Collect();
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so the coroutine just ends.
                Debug.LogError(e.ToString());
            }
        }


        /// <summary>
        /// 保存完整路径图片
        /// </summary>
        /// <param name="mCamera">摄像机</param>
        /// <param name="mRect">要截图的位置</param>
        /// <param name="mFileName">保存此图的名字</param>
        /// <returns></returns>
        IEnumerator CaptureByCamera(Camera mCamera, Rect mRect, string mFileName, string mLargeFileName)
        {
            // This is like CaptureTexture, but it has no depth buffer, uses RGB24, does not touch
            // the bar material, and does not catch write errors.
            yield return new WaitForEndOfFrame();
            //初始化RenderTexture
            RenderTexture mRender = new RenderTexture((int)mRect.width, (int)mRect.height, 0);

            //设置MainCamera相摄机的渲染目标为mRender
            mCamera.targetTexture = mRender;

            // The camera is rendered once into mRender, which then becomes the source for
            // ReadPixels.
            mCamera.Render();

            //RenderTexture.active和Camera.main.targetTexture，都设置为了RenderTexture之后，
            //Camera.main所拍摄的画面会绘制在RenderTexture上。
            //而RenderTexture会在游戏窗口的GUI层显示。
            RenderTexture.active = mRender;

            //初始化Texture2D
            Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);

            mTexture.ReadPixels(mRect, 0, 0);
            mTexture.Apply();

            // 释放相机，销毁渲染贴图
            mCamera.targetTexture = null;
            RenderTexture.active = null;
            // The render texture is destroyed right after readback; only mTexture is used from
            // here on.
            Destroy(mRender);

            //图片保存到本地
            Texture2D newTexture = ScaleTexture(mTexture, 400, 300);
            // The thumbnail is always 400x300 whatever the screen aspect, so a 16:9 capture is
            // squeezed to 4:3.
            byte[] bytes = newTexture.EncodeToPNG();

            System.IO.File.WriteAllBytes(mFileName, bytes);

            byte[] byteLarges = mTexture.EncodeToPNG();

            // The full-size image is written uncompressed-size, at the screen resolution of mRect.
            System.IO.File.WriteAllBytes(mLargeFileName, byteLarges);
        }

        /// <summary>  
        /// 保存一张全屏图片  
        /// </summary>  
        /// <returns>The screenshot2.</returns>  
        IEnumerator CaptureScreenshot(Rect rect, string mFileName, string mLargeFileName)
        {
            // Both UI canvases are hidden so they are left out of the screen capture below.
            Canvas guiMenu = GUIMenu.GetComponent<Canvas>();
            guiMenu.enabled = false;
            Canvas gui = GUI.GetComponent<Canvas>();
            gui.enabled = false;
            // 等待渲染线程结束  
            yield return new WaitForEndOfFrame();
            // 初始化Texture2D 读取Rect范围内的像素  
            Texture2D mTexture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            // With no RenderTexture active, ReadPixels reads the screen back buffer, which is why
            // it must follow WaitForEndOfFrame.
            mTexture.ReadPixels(rect, 0, 0);
            mTexture.Apply();


            //图片保存到本地
            Texture2D newTexture = ScaleTexture(mTexture, 400, mTexture.height * 400 / mTexture.width);
            byte[] bytes = newTexture.EncodeToPNG();

            System.IO.File.WriteAllBytes(mFileName, bytes);

            byte[] byteLarges = mTexture.EncodeToPNG();

            System.IO.File.WriteAllBytes(mLargeFileName, byteLarges);

            // The canvases are shown again only after both files are written.
            guiMenu.enabled = true;
            gui.enabled = true;
        }
        #endregion

        #endregion



        IEnumerator Jump(int currentLevel)
        {
            // Scene switching is delayed by 0.2 seconds.
            yield return new WaitForSeconds(0.2f);
            //增加加载界面
            if (loadAsync == null)
                loadAsync = GameObject.Find("LoadMain");
            // The loader object is looked up once and cached in loadAsync. GameObject.Find returns
            // only active objects, so an inactive loader counts as not found.
            if (loadAsync == null)
            {
                Debug.LogError("Not Find LoadMain");
                // Without the loader, the scene is loaded synchronously by build index, with no
                // loading screen.
                SceneManager.LoadScene(currentLevel);
            }
            else
            {
                Canvas loadMain = loadAsync.GetComponent<Canvas>();
                // The loading canvas is shown before the build index is handed to
                // LoadingScene.LoaderScene, which does the load.
                loadMain.enabled = true;

                LoadingScene loading = (LoadingScene)loadAsync.GetComponent<LoadingScene>();
                loading.LoaderScene(currentLevel);
            }

        }


        Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
        {
            // The result keeps the source's format and has no mipmaps.
            Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);

            float incx = (1.0f / targetWidth);
            float incy = (1.0f / targetHeight);

            for (int i = 0; i < result.height; ++i)
            {
                for (int j = 0; j < result.width; ++j)
                {
                    // Each target pixel samples the source bilinearly at normalised (j/width,
                    // i/height): with a 480-wide target, j = 240 samples u = 0.5, the source's
                    // horizontal middle.
                    Color newColor = source.GetPixelBilinear((float)j / result.width, (float)i / result.height);

                    result.SetPixel(j, i, newColor);
                }
            }

            // Apply pushes the SetPixel writes to the texture before the caller encodes it.
            result.Apply();

            return result;
        }
    }
}
