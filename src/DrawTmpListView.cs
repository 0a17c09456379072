/*
 * Fills the 2D tool's template list with six fixed shape entries, each a name and a package icon.
 * Each entry opens DrawTmpView on its matching parameter page. Update shows the list and sets its
 * count; Hide only hides it.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;
using Design;
using FairyGUI;
using UnityEngine;

public class DrawTmpListView
{
    private GList _list;

    private ToolView _parent;

    public DrawTmpListView(ToolView parent)
    {
        this._parent = parent;
        GList list = parent._view._tool2d._listDrawTmp;
        // The list is virtual, so ItemRenderer fills a cell again each time a row scrolls into
        // view.
        list.SetVirtual();
        list.itemRenderer = ItemRenderer;
        this._list = list;



    }

    public void Update()
    {

        _list.visible = true;
        // The count must stay 6 to match the cases in ItemRenderer; a higher index would fall to
        // default and leave the cell as it was.
        _list.numItems = 6;
    }

    public void Hide()
    {
        _list.visible = false;
    }


    /// <summary>
    /// Entry n opens DrawTmpView page n+1, in this order: regular polygon, rectangle, L shape,
    /// concave shape, convex shape and extended shape. The view is shown before GetView so the page
    /// is set on the shown instance.
    /// </summary>
    private void ItemRenderer(int index, GObject item)
    {
        UIDrawTmpItem cell = (UIDrawTmpItem)item;
        switch (index)
        {
            case 0:
                cell._txtName.text = "正多边形";
                cell.icon = "ui://rsjfxzonmk184z";
                // Cleared first because a reused cell still holds the handler from its earlier
                // index.
                cell.onClick.Clear();
                cell.onClick.Add(() => {
                    UIManager<DrawTmpView>.ShowView();
                    DrawTmpView view = UIManager<DrawTmpView>.GetView();
                    view.ShowDuobianxingPar();
                });
                break;
            case 1:
                cell._txtName.text = "长方形";

                cell.icon = "ui://rsjfxzonmk184y";
                cell.onClick.Clear();
                cell.onClick.Add(() =>
                {
                    UIManager<DrawTmpView>.ShowView();
                    DrawTmpView view = UIManager<DrawTmpView>.GetView();
                    view.ShowRectanglePar();
                });
                break;
            case 2:
                cell._txtName.text = "L形";
                cell.icon = "ui://rsjfxzonmk184v";
                cell.onClick.Clear();
                cell.onClick.Add(() =>
                {
                    UIManager<DrawTmpView>.ShowView();
                    DrawTmpView view = UIManager<DrawTmpView>.GetView();
                    view.ShowLxingPar();
                });
                break;
            case 3:
                cell._txtName.text = "凹形";
                cell.icon = "ui://rsjfxzonmk184w";
                cell.onClick.Clear();
                cell.onClick.Add(() =>
                {
                    UIManager<DrawTmpView>.ShowView();
                    DrawTmpView view = UIManager<DrawTmpView>.GetView();
                    view.ShowAoxingPar();
                });
                break;
            case 4:
                cell._txtName.text = "凸形";
                cell.icon = "ui://rsjfxzonmk184x";
                cell.onClick.Clear();
                cell.onClick.Add(() =>
                {
                    UIManager<DrawTmpView>.ShowView();
                    DrawTmpView view = UIManager<DrawTmpView>.GetView();
                    view.ShowTuxingPar();
                });
                break;

            case 5:
                cell._txtName.text = "扩展形状";
                cell.icon = "ui://rsjfxzon6bqemdh";
                cell.onClick.Clear();
                cell.onClick.Add(() =>
                {
                    UIManager<DrawTmpView>.ShowView();
                    DrawTmpView view = UIManager<DrawTmpView>.GetView();
                    view.ShowUnRegularPar();
                });
                break;
            default:
                break;
        }
    }
}
