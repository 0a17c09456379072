/*
 * Stores a decal-style texture placed on the house: its name, image URL and transform. Json
 * serialisation leaves out Select and IsCustom. Each setter first pushes the old value onto the
 * undo stack with a callback that calls the same setter again. It then stores the new value and
 * dispatches an Update CustomTextureEvent so that views refresh. Read builds a bean from a
 * DataItem.
 */
using Assets.House.Scripts.App.Service;
using Assets.Scripts.App.Core;
using Newtonsoft.Json;
using UnityEngine;
using UndoMethods;

public class CustomTextureBean
{
    public string Name;
    public string Url;
    public Vector3 Position = Vector3.zero;
    public Vector3 Rotation = Vector3.zero;
    /// <summary>
    /// The default scale is 1 × 1 with a thin depth of 0.1.
    /// </summary>
    public Vector3 Scale = new Vector3(1f, 1f, 0.1f);
    public Vector3 Normal;
    [JsonIgnore] public bool Select;
    [JsonIgnore] public bool IsCustom;

    public CustomTextureBean()
    {
    }

    private bool IsOldData()
    {
        // Older saved records have no Url. GetUrl then builds an address from Name instead.
        return Url == null || Url == string.Empty || Url.Length == 0;
    }

    public string GetUrl()
    {
        if (IsOldData())
        {
            return "http://media.example/SunHouse/CustomTexture/" + Name + ".png";
        }

        return Url;
    }

    public string GetMinUrl()
    {
        string url = GetUrl();
        int height = 75;
        int width = 100;
        // Adds a resize query that fits the image into 100 × 75 pixels for thumbnails.
        return string.Format("{0}?x-oss-process=image/resize,m_lfit,h_{1},w_{2}", url, height, width);
    }

    /// <summary>
    /// 以本贴图为模板复制一个新贴图（名称、地址、位置、角度、大小、法线、是否自定义），未选中。
    /// </summary>
    public CustomTextureBean CloneModel()
    {
        CustomTextureBean bean = new CustomTextureBean();
        bean.Name = Name;
        bean.Url = Url;
        bean.Position = Position;
        bean.Rotation = Rotation;
        bean.Scale = Scale;
        bean.Normal = Normal;
        bean.IsCustom = IsCustom;
        return bean;
    }

    public CustomTextureBean SetIsCustom(bool v)
    {
        IsCustom = v;
        return this;
    }

    public void SetPosition(Vector3 ps)
    {
        UndoRedoManager.Instance().Push(new UndoRedoOperation<Vector3>(p => { SetPosition(p); }), Position, "更新坐标");
        Position = ps;
        App.Dispatch(new CustomTextureEvent(CustomTextureEvent.Type.Update, this));
    }

    public void SetScale(Vector3 scale)
    {
        UndoRedoManager.Instance().Push(new UndoRedoOperation<Vector3>(s => { SetScale(s); }), Scale, "更新大小");
        Scale = scale;
        App.Dispatch(new CustomTextureEvent(CustomTextureEvent.Type.Update, this));
    }

    public void SetRation(Vector3 rotation)
    {
        UndoRedoManager.Instance().Push(new UndoRedoOperation<Vector3>(r => { SetRation(r); }), Rotation, "更新角度");
        Rotation = rotation;
        App.Dispatch(new CustomTextureEvent(CustomTextureEvent.Type.Update, this));
    }

    public static CustomTextureBean Read(DataItem itr)
    {
        CustomTextureBean bean = new CustomTextureBean();
        bean.Url = itr.content;
        bean.Name = itr.name;
        // Sizes arrive as text and are divided by 2000. For example, "1000" by "500" gives a scale
        // of (0.5, 0.25, 0.1). float.Parse throws on text that is not a number.
        float width = float.Parse(itr.width) / 2000;
        float height = float.Parse(itr.height) / 2000;
        // If either size is zero, the default scale is kept instead of a flat one.
        if (width * height != 0)
        {
            bean.Scale = new Vector3(width, height, 0.1f);
        }

        return bean;
    }
}
