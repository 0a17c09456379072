/*
 * Fills the 3D tool's decoration list with textures from Resources Image/zhuangshi, captioned line
 * by line from the plantNames text asset. A click records the texture name in DecorationName and
 * sets IsPreparedForCreate for other code to read.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;
using Design;
using FairyGUI;
using UnityEngine;

public class DecorationListView
{
    private GList decorationList;

    private TextAsset textAssets;

    private Texture[] listViewItemTextures;

    private string[] plantNames;

    public DecorationListView(ToolView parent)
    {
        listViewItemTextures = Resources.LoadAll<Texture>("Image/zhuangshi");

        textAssets = Resources.Load<TextAsset>("Txt/plantNames");
        string text = System.Text.Encoding.UTF8.GetString(textAssets.bytes);
        // Captions pair with textures by index, so the text needs at least as many lines as there
        // are textures, in the order LoadAll returns them.
        plantNames = text.Split('\n');

        var list = parent._view._tool3d._decorationList;
        list.SetVirtual();
        list.itemRenderer = ListItemRenderer;
        decorationList = list;
        decorationList.numItems = listViewItemTextures.Length;

        IsPreparedForCreate = false;
        DecorationName = null;

    }

    public bool IsPreparedForCreate { get; set; }

    public string DecorationName { get; set; }

    public void ListItemRenderer(int index, GObject item)
    {
        UIDecorationItem cell = (UIDecorationItem)item;
        cell._img.texture = new NTexture(listViewItemTextures[index]);
        cell._txt.text = plantNames[index];
        // The handler replaces the one a reused cell had for an earlier index.
        cell.onClick.Set(() =>
        {
            IsPreparedForCreate = true;
            DecorationName = listViewItemTextures[index].name;
        });
    }
}
