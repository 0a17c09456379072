/*
 * Drives the virtual-text style list in the parent ToolView. It loads the preview textures and a
 * newline-separated name file from Resources and pairs them by index. Clicking an item stores its
 * index in CurFontIndex and sets IsPreparedForCreate, which other code reads and resets through
 * the property.
 */
using System;
using System.Text;
using Assets.Scripts.App.Module.Design;
using UnityEngine;
using Design;
using FairyGUI;

public class VTextStyleListView
{
  public GList styleList;

  private TextAsset textAssets;
  public int       CurFontIndex;
  private string[] vtStyleNames;
  private Texture[] vtStyleTextures;

  private string curStyleName;
  private bool   isPreparedForCreate;


  public VTextStyleListView(ToolView parent)
  {
    vtStyleTextures = Resources.LoadAll<Texture>("Image/vtStyle");
    textAssets      = Resources.Load<TextAsset>("Txt/vtStyleName");
    var str = Encoding.UTF8.GetString(textAssets.bytes);

    // One name per line. Item i shows texture i and line i, so the file needs at least as many
    // lines as there are textures, in the same order.
    vtStyleNames = str.Split('\n');

    ListItemRenderer renderer = (index, item) =>
    {
      var vtItem = (UIVTextStyleItem) item;
      vtItem._img.texture = new NTexture(vtStyleTextures[index]);
      vtItem._txt.text    = vtStyleNames[index];
      // Set replaces any handler left from a previous render of this reused item.
      vtItem.onClick.Set(() =>
      {
        CurFontIndex       = index;
        isPreparedForCreate = true;

      });
    };

    parent._view._tool3d._vtextList.SetVirtual();
    parent._view._tool3d._vtextList.itemRenderer = renderer;
    // The item count comes from the textures, so extra name lines are never shown.
    parent._view._tool3d._vtextList.numItems = vtStyleTextures.Length;
    isPreparedForCreate = false;
    curStyleName        = null;

  }

  public string CurStyleName
  {
    get { return curStyleName; }
    set { curStyleName = value; }
  }

  public bool IsPreparedForCreate
  {
    get { return isPreparedForCreate; }
    set { isPreparedForCreate = value; }
  }



}
