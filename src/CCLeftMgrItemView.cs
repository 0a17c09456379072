/*
 * One entry of the left category menu. initItem stores the product category it stands for, and the
 * item, rename and delete buttons raise matching events that carry that category to subscribers.
 * The operation button expands or collapses the entry: it shows or hides rename and delete
 * together and switches the entry's height and arrow sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCLeftMgrItemView : MonoBehaviour
{
    public GameObject itemButtonGameObject;
    public GameObject operationButtonGameObject;
    public GameObject renameButtonGameObject;
    public GameObject deleteButtonGameObject;

    /// <summary>
    /// The category this entry represents; until initItem runs, the events pass null.
    /// </summary>
    GALSARENProductCategoryInfo _productCategoryInfo;

    public event ItemButtonEventHandler onItemButton;
    public event DeleteButtonEventHandler onDeleteButton;
    public event RenameButtonEventHandler onRenameButton;

    void OnEnable()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// 左侧目录按钮点击事件
    /// </summary>
    public void onItemButtonClicked(){
        if (onItemButton != null)
        {
            onItemButton(_productCategoryInfo);
        }
    }

    /// <summary>
    /// 初始化左侧元素
    /// </summary>
    /// <param name="productCategoryInfo">Product category info.</param>
  
    public void initItem(GALSARENProductCategoryInfo productCategoryInfo){
        _productCategoryInfo = productCategoryInfo;
    }

    /// <summary>
    /// 左侧子菜单操作按钮点击事件
    /// </summary>
    public void onOperationButtonClicked(){
        // Flips the rename button, then copies its new state to delete, so the two buttons always
        // show or hide together and the branch below follows that state.
        renameButtonGameObject.SetActive(!renameButtonGameObject.activeInHierarchy);
        deleteButtonGameObject.SetActive(renameButtonGameObject.activeInHierarchy);

        if (renameButtonGameObject.activeInHierarchy)
        {
            // The expanded height of 185.3 makes room for the rename and delete buttons, while the
            // collapsed height is 100. A sizeDelta width of 0 leaves the width set by the anchors.
            GetComponent<RectTransform>().sizeDelta = new Vector2(0,185.3f);
            Sprite upSprite = Resources.Load("Textures/Main/上拉@3x",typeof(Sprite)) as Sprite;
            operationButtonGameObject.GetComponent<Image>().sprite = upSprite;
        }
        else
        {
            GetComponent<RectTransform>().sizeDelta = new Vector2(0,100f);
            Sprite downSprite = Resources.Load("Textures/Main/下拉@3x",typeof(Sprite)) as Sprite;
            operationButtonGameObject.GetComponent<Image>().sprite = downSprite;
        }
    }
    /// <summary>
    /// 重命名按钮事件
    /// </summary>
    public void onRenameButtonClicked(){
        if (onRenameButton != null)
        {
            onRenameButton(_productCategoryInfo);
        }
    }
    /// <summary>
    /// 删除按钮事件
    /// </summary>
    public void onDeleteButtonClicked(){
        if (onDeleteButton != null)
        {
            onDeleteButton(_productCategoryInfo);
        }
    }

    public delegate void ItemButtonEventHandler (GALSARENProductCategoryInfo productCategoryInfo);
    public delegate void DeleteButtonEventHandler (GALSARENProductCategoryInfo productCategoryInfo);
    public delegate void RenameButtonEventHandler (GALSARENProductCategoryInfo productCategoryInfo);
}
