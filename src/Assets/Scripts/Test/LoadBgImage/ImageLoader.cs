/*
 * Lets the user pick an image through an open-file dialog and loads it into texture2D.
 * OpenFileDialog1 passes the chosen path to Load, which starts the GetTexture coroutine, or fires
 * OnLoadImgCancel when the dialog call returns false. The texture is set only when the coroutine
 * finishes, so read it from OnLoadImgComplete rather than right after Load.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Assets.House.Scripts.Utils;
using UnityEngine;
using UnityEngine.Networking;

namespace Assets.Scripts.Test.LoadBgImage
{
    public class ImageLoader : MonoBehaviour
    {

        public Texture2D texture2D;

        private SpriteRenderer spriteRenderer;

        public Action OnLoadImgComplete;


        public Action OnLoadImgCancel;

        public void Load(string url)
        {
            StartCoroutine(GetTexture(url));
        }

        IEnumerator GetTexture(string url)
        {
            Debug.Log("load image url = " + url);
            WWW www = new WWW("file://" + url);

            yield return www;
            if (www.isDone && www.error == null)
            {
                texture2D = www.texture;
                Debug.Log(texture2D.width + " " + texture2D.height);
                var bytes = texture2D.EncodeToPNG();
                if (OnLoadImgComplete != null)
                {
                    OnLoadImgComplete();
                }

            }
            else
            {
                // A failed read only logs: no callback fires and texture2D keeps its old value.
                Debug.Log(www.error);
            }
        }

        public void OpenFileDialog1()
        {

            OpenFileName openFileName = new OpenFileName();
            openFileName.structSize = Marshal.SizeOf(openFileName);
            openFileName.filter = "图片文件(*.jpg*.png)\0*.jpg;*.png";

            // Both buffers are preset as strings of 256 and 64 characters, and those lengths are
            // handed over as maxFile and maxFileTitle.
            openFileName.file = new string(new char[256]); 
   
            openFileName.maxFile = openFileName.file.Length; 
   
            openFileName.fileTitle = new string(new char[64]); 
            openFileName.maxFileTitle = openFileName.fileTitle.Length; 
   
            openFileName.initialDir = Application.streamingAssetsPath.Replace('/', '\\'); 

            openFileName.title = "选择图片"; 
    
            openFileName.flags =  0x00080000 | 0x00001000 | 0x00000008 | 0x00000800; 
            if (LocalDialog.GetOpenFileName(openFileName))
            {
                Load(openFileName.file);
            }
            else
            {
                Debug.Log("oncancel");
                if (OnLoadImgCancel != null)
                {
                    OnLoadImgCancel();
                }
            }

        }
    }
}
