/*
 * Shows a QR code generated from a string behind a 60% mask. ShowQRCode renders the code and
 * stores the string for the open button, which passes it to Application.OpenURL. The share button
 * saves the QR texture to a file and, one frame later, calls ShareSDK through App.ShareSdk.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.Utils;
using FairyGUI;
using Tips;
using UnityEngine;
using Assets.Comm.Scripts;

internal class QRCodeView : BaseView
{
    UIQRCodeView _view;
    string _content;
    protected override FairyGUI.GComponent GetUIInstance()
    {
	    return _view;

    }
    protected override void Awake()
    {
        UIPackage.AddPackage("UI/Tips");
        TipsBinder.BindAll();
        _view = UIQRCodeView.CreateInstance();
        GRoot.inst.AddChild(_view);
        base.Awake();
        AddMask(0.6f, true);
    }

    protected override void Start()
    {
        base.Start();
        // Handlers are added in Start, which Unity runs once per component, so showing the view
        // again does not stack them.
        _view._btnOpen.onClick.Add(OnOpen);
        _view._btnShare.onClick.Add(OnShare);
    }

    private void OnOpen(EventContext context)
    {
        Debug.Log(_content);
        // _content is null until ShowQRCode has run, and it should be a URL for OpenURL to do
        // anything.
        Application.OpenURL(_content);
    }


    public void ShowQRCode(string content)
    {
        _content = content;
        Texture2D texture = CreatQR.GetTexture(content);
        _view._img.texture = new NTexture(texture);
        //Windows下不能分享
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // The share button is only ever hidden, never shown again, in this code.
            _view._btnShare.visible = false;
        }
    }

    public void OnShare()
    {
        // Uses a fixed file name, so each share overwrites the previous image.
        string TempShareScreensPath =Application.persistentDataPath + "/screen.png";
        Debug.LogError(TempShareScreensPath);
        TextureUtil.SaveTexture(_view._img.texture.nativeTexture, TempShareScreensPath);

        // Triggers sharing one frame after the save call.
        App.Schedule.ScheduleByFrameOnce(1, () => {
            GameObject shareAndroidObj = App.ShareSdk;
            CCShareSDK controller = shareAndroidObj.GetComponent<CCShareSDK>();
            controller.shareContentWithPlatformList();
        });
    }
}
