/*
 * Builds one clickable swatch per ERP colour and applies the chosen texture to the profile, 2D and
 * 3D materials shared through VirtualCCHelper. Swatches depend on CurrentERPColorData and on
 * TextureDicDB holding a texture for each index, so the colour data and the downloaded images must
 * be in place before Start runs.
 */
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;

public class ColorSetMgr : MonoBehaviour
{
    Object _colorPrefab;
    public Texture InTexture0;
    public Texture InTexture1;
    public Texture InTexture2;

    public string ColorCachePath
    {
        get {
            // This is the same cache folder HttpAsyn writes downloaded swatches into.
            return VirtualCCHelper.JsonFolderPath + "ColorCache/";
        } }

    private void Start()
    {
        _colorPrefab = Resources.Load("Prefab/UI/ColorSetItem", typeof(GameObject));
        LoadColorImage();
    }
/// <summary>
/// 遍历加载缓存颜色图片
/// </summary>
    private void LoadColorImage()
    {
        if (VirtualCCHelper.CurrentERPColorData != null)
        {
            for (int i = 0; i < VirtualCCHelper.CurrentERPColorData.dataList.Count; i++)
            {
                GameObject go = Instantiate(_colorPrefab) as GameObject;
                go.transform.SetParent(this.transform);
                go.transform.localScale = Vector3.one;
                // The item is named by its list index, and DoClickBtn parses the name back to find
                // the colour; e.g. the third item is named "2".
                go.name = i.ToString();
                //设置点击属性
                Button _button = go.GetComponent<Button>();
                //添加监听
                _button.onClick.AddListener(() => {
                    DoClickBtn(_button.gameObject);
                });
                //设置颜色图片
                RawImage _image = go.GetComponentInChildren<RawImage>();
                // Looks up the texture by the same index ColorSyncMgr used when storing it.
                _image.texture = VirtualCCHelper.TextureDicDB[i];
                //设置颜色描述
                Text _desc = go.GetComponentInChildren<Text>();
                _desc.text = VirtualCCHelper.CurrentERPColorData.dataList[i].name;
            }
        }
    }

    /// <summary>
    /// 点击颜色球面按钮
    /// </summary>
    private void DoClickBtn(GameObject obj)
    {
        int _serialNumber = int.Parse(obj.name);
        // Ignores an index past the end of the current list, e.g. after the colour data has been
        // replaced by a shorter list.
        if (_serialNumber >= VirtualCCHelper.CurrentERPColorData.dataList.Count)
        {
            return;
        }
        if (VirtualCCHelper.TextureDicDB.ContainsKey(_serialNumber))
        {
            Texture _texture = VirtualCCHelper.TextureDicDB[_serialNumber];
            _texture.wrapMode = TextureWrapMode.Mirror;
            VirtualCCHelper.ProfileMat.mainTexture = _texture;
            VirtualCCHelper.TwoDMat.mainTexture = _texture;
            VirtualCCHelper.ThreeDMat.mainTexture = _texture;
        }
    }

    /// <summary>
    /// 点击套窗面材质样例
    /// </summary>
    /// <param name="index">传入的材质取值0-2</param>
    public void DoClickInTexture(int index)
    {
        // Only 0, 1 and 2 map to the three inspector textures; any other index leaves the
        // materials unchanged.
        if (index < 0 || index > 2)
            return;
        Texture _texture = null;
        if (index == 0)
        {
            _texture = InTexture0;
        }
        else if (index == 1)
        {
            _texture = InTexture1;
        }
        else if (index == 2)
        {
            _texture = InTexture2;
        }
        VirtualCCHelper.ProfileMat.mainTexture = _texture;
        VirtualCCHelper.TwoDMat.mainTexture = _texture;
        VirtualCCHelper.ThreeDMat.mainTexture = _texture;
    }
}
