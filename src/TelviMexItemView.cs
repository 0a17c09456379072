/*
 * Shows one map as a row of the main view. initItem fills in the name, the send status of the
 * matching local order, the creation time and the selection mark, and it starts loading a PNG
 * preview from disk. A more button toggles an operation panel whose delete, copy, move and rename
 * buttons pass the map to the parent CCMainView. The row owns the loaded preview texture and
 * destroys it when it is replaced or when the row itself is destroyed.
 */
using Assets.Scripts.Comm;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TelviMexItemView : MonoBehaviour {

    public delegate void moreButtonEventHandler(GameObject operationPanel);
    /// <summary>
    /// Raised only when the operation panel is being opened, with that panel as the argument.
    /// </summary>
    public event moreButtonEventHandler onMoreButton;
    private GALSARENMapInfo _mapInfo;

    public GameObject selectedImage;
    public GameObject nameText;
    public GameObject statusText;
    public GameObject createText;

    public GameObject moreButton;
    public GameObject operationPanel;
    public GameObject deleteButton;
    public GameObject copyButton;
    public GameObject moveButton;
    public GameObject reNameButton;

    public GameObject SpriteObject;
    private RawImage spriteImage;
    /// <summary>
    /// Preview texture owned by this row; destroyed when a newer one arrives or in OnDestroy.
    /// </summary>
    private Texture2D loadedTexture;
    /// <summary>
    /// Looked up lazily among the parents on the first more or select click. The operation buttons
    /// rely on it having been set by onMoreButtonClicked, which is what opens their panel.
    /// </summary>
    private Assets.Scripts.Views.CCMainView mainView;

    void OnEnable() {
        spriteImage = SpriteObject.GetComponent<RawImage>();
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// The preview texture is not part of the GameObject hierarchy, so it is destroyed explicitly
    /// together with the row.
    /// </summary>
    void OnDestroy() {
        if (loadedTexture != null) {
            Destroy(loadedTexture);
            loadedTexture = null;
        }
    }

    public void onMoreButtonClicked() {
        if (mainView == null) {
            mainView = GetComponentInParent<Assets.Scripts.Views.CCMainView>();
        }
        // Toggles the panel: a visible panel is hidden, and a hidden one is shown and then
        // announced through onMoreButton.
        if (operationPanel.activeInHierarchy) {
            operationPanel.SetActive(false);
        } else {
            operationPanel.SetActive(true);
            if (onMoreButton != null) {
                onMoreButton(operationPanel);
            }
        }
    }

    public void onSelectedPanelClicked() {
        if (mainView == null) {
            mainView = GetComponentInParent<Assets.Scripts.Views.CCMainView>();
        }
        // Selection only flips while the main view is in select mode, and the flag lives on the
        // shared GALSARENMapInfo so it survives rebuilding the row.
        if (mainView.isSelect) {
            _mapInfo.selected = !_mapInfo.selected;
            initSelectedImage();
        }
    }

    public void initItem(GALSARENMapInfo mapInfo) {
        _mapInfo = mapInfo;
        // Resolved here too, in case initItem runs before OnEnable has set it.
        if (spriteImage == null) {
            spriteImage = SpriteObject.GetComponent<RawImage>();
        }
        // The preview path is <current project sub-dir>/<MapName>; LoadSprite adds the
        // JsonFolderPath prefix and the .png suffix.
        StartCoroutine(LoadSprite(spriteImage, string.Format("{0}/{1}", VirtualCCHelper.currentProjectCategory.getSubDirName(), _mapInfo.MapName)));
        nameText.GetComponent<Text>().text = _mapInfo.MapName;
        GALSARENOrderInfo _orderInfo = null;
        // Status comes from the first local order with the map's name. A sent map gets a teal
        // status and its move and rename buttons are disabled. Otherwise the status is red and
        // those buttons are enabled with the delete button's text color, and a map without an
        // order shows the fixed unsent text.
        foreach (var item in VirtualCCHelper.OrderDB.LocalOrderList) {
            if (item.OrderName == mapInfo.MapName) {
                _orderInfo = item;
                break;
            }
        }
        if (_orderInfo != null) {
            statusText.GetComponent<Text>().text = VirtualCCHelper.GetDescriptionByName(_orderInfo.OrderStatus);
            if (_orderInfo.OrderStatus == CCOrderStatus.SendSuccess) {
                statusText.GetComponent<Text>().color = new Color(0.1f, 0.78f, 0.74f, 1);
                moveButton.GetComponent<Button>().interactable = false;
                reNameButton.GetComponent<Button>().interactable = false;
                moveButton.GetComponentInChildren<Text>().color = Color.gray;
                reNameButton.GetComponentInChildren<Text>().color = Color.gray;
            } else {
                statusText.GetComponent<Text>().color = Color.red;
                moveButton.GetComponent<Button>().interactable = true;
                reNameButton.GetComponent<Button>().interactable = true;
                moveButton.GetComponentInChildren<Text>().color = deleteButton.GetComponentInChildren<Text>().color;
                reNameButton.GetComponentInChildren<Text>().color = deleteButton.GetComponentInChildren<Text>().color;
            }
        } else {
            statusText.GetComponent<Text>().color = Color.red;
            statusText.GetComponent<Text>().text = "未发送";
            moveButton.GetComponent<Button>().interactable = true;
            reNameButton.GetComponent<Button>().interactable = true;
            moveButton.GetComponentInChildren<Text>().color = deleteButton.GetComponentInChildren<Text>().color;
            reNameButton.GetComponentInChildren<Text>().color = deleteButton.GetComponentInChildren<Text>().color;
        }

        if (_mapInfo.dateTime != null) {
            if (_mapInfo.dateTime.Contains(" ")) {
                // Spaces become U+00A0 non-breaking spaces so the UI Text does not wrap between
                // date and time.
                createText.GetComponent<Text>().text = _mapInfo.dateTime.Replace(" ", "\u00A0");//utf8空格字符
            } else {
                createText.GetComponent<Text>().text = _mapInfo.dateTime;
            }
        }
        initSelectedImage();
    }

    IEnumerator LoadByIO(Image spriteImage, string path) {
        // The yield comes before the try because C# allows no yield inside a try block that has a
        // catch; any IO or decode error is only logged.
        yield return null;
        try {
            path = VirtualCCHelper.JsonFolderPath + path + ".png";

            System.IO.FileStream files = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            files.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] bytes = new byte[files.Length];
            files.Read(bytes, 0, (int)files.Length);
            files.Close();
            files.Dispose();
            files = null;

            int width = Screen.width;
            int height = Screen.height;
            // The starting size does not matter: LoadImage resizes the texture to the image, and
            // the sprite then covers the full loaded size with a centered pivot.
            Texture2D texture = new Texture2D(width, height);

            texture.LoadImage(bytes);

            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            spriteImage.sprite = sprite;
        } catch (System.Exception e) {
            Debug.Log(e);
        }
    }

    IEnumerator LoadSprite(RawImage spriteImage, string path) {
        path = @"file://" + VirtualCCHelper.JsonFolderPath + path + ".png";
        using (WWW www = new WWW(path)) {
            yield return www;
            // On a load error or a null texture, the previous preview stays in place.
            if (www != null && string.IsNullOrEmpty(www.error)) {
                Texture2D texture = www.texture;
                if (texture != null) {
                    // The old texture is destroyed before the new one is stored, so repeated
                    // initItem calls do not keep earlier previews alive.
                    if (loadedTexture != null) {
                        Destroy(loadedTexture);
                    }
                    loadedTexture = texture;
                    spriteImage.texture = texture;
                }
            }
        }
    }

    private void initSelectedImage() {
        // The mark mirrors the selected flag kept on the map info.
        selectedImage.SetActive(_mapInfo.selected);
    }

    public void onDeleteButton1Clicked() {
        // Each operation hides the panel first, then passes the map to the main view.
        operationPanel.SetActive(false);
        mainView.deleteItem(_mapInfo);
    }

    public void onCopyButton1Clicked() {
        operationPanel.SetActive(false);
        mainView.copyItem(_mapInfo);
    }

    public void onMoveToButton1Clicked() {
        operationPanel.SetActive(false);
        mainView.moveToItem(_mapInfo);
    }

    public void onRenameButton1Clicked() {
        operationPanel.SetActive(false);
        mainView.reNameItem(_mapInfo);
    }
}
