/*
 * Lists scene environments as a virtual grid, with thumbnails taken from a resources folder and
 * labels from a newline-separated text asset. Clicking a row unloads the current environment model
 * and applies a new EnvironmentBean to the current house. The row count comes from the number of
 * textures, so the names file needs at least that many lines.
 */
using FairyGUI;
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.App.Core;

public class EnvListView : BaseView
{
    private GList envList;
    private Design.UIEnvironmentView _view;
    private TextAsset textAssets;
    private string[] envNames;
    private Texture[] imgEnv;

    public EnvironmentBean environmentBean;
    public AssetBundle envBundle;

    protected override void Awake()
    {
        UIPackage.AddPackage("UI/Design");
        Design.DesignBinder.BindAll();
        _view = Design.UIEnvironmentView.CreateInstance();
        GRoot.inst.AddChild(_view);

        imgEnv = Resources.LoadAll<Texture>("Image/SekaList/Scene");
        textAssets = Resources.Load<TextAsset>("Txt/sceneNames");
        string namesText = System.Text.Encoding.UTF8.GetString(textAssets.bytes);
        envNames = namesText.Split('\n');
        AddMask(0, true); 
        var list = _view._list;
        list.SetVirtual();
        list.itemRenderer = ItemRenderer;
        envList = list;
        envList.numItems = imgEnv.Length;
    }

    private void ItemRenderer(int index, GObject item)
    {
        Design.UIButtonEnvironmentItem cell = (Design.UIButtonEnvironmentItem)item;
        cell._img.texture = new NTexture(imgEnv[index]);
        cell._txt.text = envNames[index];
        cell.onClick.Set(() => {
            EnvironmentModelFactory.UnLoad();
        // Rows 0 to 2 map to named scenes at the origin with scale 1, and row 3 uses a
        // default-constructed bean. Any higher row keeps the bean from the previous click, or null
        // if there was none, and still passes it on.
        switch (index)
        {
            case 0:
                    environmentBean = new EnvironmentBean("SmallScene", new Vector3(0, 0, 0), 1.0f, Vector3.zero);
                break;
            case 1:
                    environmentBean = new EnvironmentBean("BigScene", new Vector3(0, 0, 0), 1.0f, Vector3.zero);
                break;
                case 2:
                    environmentBean = new EnvironmentBean("LargestScene", new Vector3(0, 0, 0), 1.0f, Vector3.zero);
                    break;
            case 3:
                environmentBean = new EnvironmentBean();
                break;
            default:
                break;
        }
        SunHouse.Bean.SunHouseBean.Cur().ChangeEnvironment(environmentBean);
        });
    }

    protected override GComponent GetUIInstance()
    {
        return _view;
    }
}
