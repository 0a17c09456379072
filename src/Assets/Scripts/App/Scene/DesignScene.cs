/*
 * Scene root singleton that holds cameras and scene objects assigned in the inspector. Enabling it
 * opens the tool and attribute panels. Destroying it clears the undo history and the current sun
 * house and record, so the next design session starts empty. The toggle methods switch the 2D
 * canvas camera, 3D camera and sunlight. SaveReportPic hides vertices and wall labels, places the
 * report camera from the current house bounds, renders it to a new file and returns that file's
 * path.
 */
using System;
using System.IO;
using SunHouse.Bean;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;
using FairyGUI;
using UnityEngine;
using UndoMethods;
using Assets.Scripts.App;
using Assets.House.Scripts.Utils;

namespace Assets.Scripts.App.Scene
{
    using App = global::Assets.Scripts.App.Core.App;

    //设计场景
    internal class DesignScene : SingletonBehaviour<DesignScene>
    {
        public Camera CanvasCamera;
        public Camera Camera3D;
        public Camera ReportCamera;
        public GameObject MoveArea;
        public GameObject Plane;
        public GameObject Floor;
        public GameObject HouseCenter;
        public GameObject SunLight;
        public QuickCreateMgr QuickCreateMgr;
        private void OnEnable()
        {
            UIManager<ToolView>.ShowView();
            UIManager<AttributeView>.ShowView();
        }

        private void OnDestroy()
        {//确保每次的都是新的
            // Undo entries refer to the house being dropped, so they must be cleared together with
            // it.
            UndoRedoManager.Instance().Clear();
            App.Data.SunHouseData.CurSunHouse = null;
            App.Data.RecordData.CurRecord = null;
        }

        public void Activity2DCamera(bool v)
        {
            if (CanvasCamera != null)
            {
                CanvasCamera.gameObject.SetActive(v);
                // Lets FairyGUI's stage re-check the main camera after the set of active cameras
                // changes.
                StageCamera.CheckMainCamera();
            }
            if (MoveArea != null)
            {
                MoveArea.SetActive(v);
            }
        }

        public void Activity3DCamera(bool v)
        {
            if (Camera3D != null)
            {
                Camera3D.gameObject.SetActive(v);
                StageCamera.CheckMainCamera();
            }
        }

        public void ActivitySunLight(bool v)
        {
            if (SunLight != null)
            {
                SunLight.gameObject.SetActive(v);
            }
        }

        /// <summary>
        /// Locking disables the drag and zoom components, and unlocking enables them again; a
        /// component that is missing is skipped.
        /// </summary>
        public void Lock2DCamera(bool @lock)
        {
            if (CanvasCamera == null) { return; }
            var cameraDrag = CanvasCamera.GetComponent<CanvasCameraDrag>();
            if (cameraDrag != null)
            {
                cameraDrag.enabled = !@lock;
            }

            var cameraZoom = CanvasCamera.GetComponent<CanvasCameraZoom>();
            if (cameraZoom != null)
            {
                cameraZoom.enabled = !@lock;
            }
        }

        public string  SaveReportPic()
        {
            //隐藏顶点
            App.Data.SettingData.VertexVisible = false;
            //隐藏当前所有墙面标注区域
            App.Dispatch(new SunHouseEvent(SunHouseEvent.Type.Visible4Report, false));
            ReportCamera.gameObject.SetActive(true);
            Bounds bounds = SunHouseBean.Cur().GetBounds();
            // maxline is the house depth along z. For example, bounds from z=-2 to z=4 give 6, so
            // the camera sits 12 units behind and 6 above the centre.
            float maxline = Mathf.Abs(bounds.max.z - bounds.min.z);

            ReportCamera.transform.position = bounds.center + Vector3.back * maxline*2;
            ReportCamera.transform.position += Vector3.up * maxline; 
            // A 30° downward pitch aims the camera, raised and pulled back, toward the house
            // centre.
            ReportCamera.transform.rotation=Quaternion.Euler(30,0,0);
            // A new GUID per call means each report gets its own file, and earlier files are never
            // overwritten.
            string path = PathManager.ReportPicPath() +  System.Guid.NewGuid().ToString() + ".jpg";
            CaptureCamera(ReportCamera, RectExtension.FullScree(), path);
            return path;
        }


        public void CaptureCamera(Camera camera, Rect rect, string filename)
        {
            // Allocates a colour target of the rect's size with a 24-bit depth buffer, so the 3D
            // render keeps correct occlusion.
            RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 24);
            camera.targetTexture = rt;
            camera.Render();
            RenderTexture.active = rt;
            Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            // ReadPixels copies from RenderTexture.active, which is why active is set to rt just
            // before.
            screenShot.ReadPixels(rect, 0, 0);
            screenShot.Apply();

            // Resetting targetTexture lets the camera draw to the screen again, and clearing
            // active restores the default read target.
            camera.targetTexture = null;
            RenderTexture.active = null;
            GameObject.Destroy(rt);

            byte[] bytes = screenShot.EncodeToPNG();
            System.IO.File.WriteAllBytes(filename, bytes);
        }

        public void CaptureCamera(Camera[] cameras, Rect rect, string filename)
        {
            RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 24);
            foreach (var item in cameras)
            {
                // All cameras render into the same texture in array order, so later cameras draw
                // over earlier ones as their clear flags allow.
                item.targetTexture = rt;
                item.Render();
            }

            RenderTexture.active = rt;
            Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            screenShot.ReadPixels(rect, 0, 0);
            screenShot.Apply();
         
            foreach (var item in cameras)
            {
                item.targetTexture = null;
            }
            RenderTexture.active = null;
            GameObject.Destroy(rt);

            byte[] bytes = screenShot.EncodeToPNG();
            System.IO.File.WriteAllBytes(filename, bytes);
        }
    }
}
