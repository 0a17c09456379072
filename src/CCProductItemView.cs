/*
 * Item row for one GALSARENMapInfo in a list owned by a CCMainView, showing the map's preview
 * image, name and date, a selection tick and an operation panel. initItem binds the data and must
 * run before the click handlers, because they read _mapInfo. The parent CCMainView is looked up
 * lazily and receives delete, copy, move and rename requests. Opening the operation panel raises
 * onMoreButton with that panel so the owner can close any other open panel.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class CCProductItemView : MonoBehaviour
{
    public delegate void moreButtonEventHandler(GameObject operationPanel);
    public event moreButtonEventHandler onMoreButton;
    private GALSARENMapInfo _mapInfo;
    public GameObject selectPanel;
    public GameObject selectedImage;
    public GameObject nameText;
    public GameObject createText;
    public GameObject moreButton;
    public GameObject operationPanel;
    public GameObject SpriteObject;
    private Image spriteImage;
    private CCMainView mainView;

    private void OnEnable()
    {
        // initItem repeats this lookup when the cached Image is still empty.
        spriteImage = SpriteObject.GetComponent<Image>();
    }

    private void Update()
    {
    }



    public void onMoreButtonClicked()
    {
        // Only opening the panel raises onMoreButton; closing it does not.
        if (operationPanel.active)
        {
            operationPanel.SetActive(false);
        }
        else
        {
            operationPanel.SetActive(true);
            if (onMoreButton != null)
            {
                onMoreButton(operationPanel);
            }
        }
    }

    public void onSelectedPanelClicked()
    {
        if (mainView == null)
        {
            mainView = GetComponentInParent<CCMainView>();
        }
        // Selection toggles only while the main view is in select mode; each click flips selected
        // and refreshes the tick image.
        if (mainView.isSelect)
        {
            _mapInfo.selected = !_mapInfo.selected;
            initSelectedImage();
        }
    }

    public void initItem(GALSARENMapInfo mapInfo)
    {
        _mapInfo = mapInfo;
        if (spriteImage == null)
        {
            spriteImage = SpriteObject.GetComponent<Image>();
        }

        LoadByIO(spriteImage, _mapInfo.MapName);
        nameText.GetComponent<Text>().text = _mapInfo.MapName;

        // Spaces in the date become non-breaking spaces so the Text component does not wrap the
        // date and time onto separate lines.
        if (_mapInfo.dateTime != null)
        {
            if (_mapInfo.dateTime.Contains(" "))
            {
                createText.GetComponent<Text>().text = _mapInfo.dateTime.Replace(" ", "\u00A0");
            }
            else
            {
                createText.GetComponent<Text>().text = _mapInfo.dateTime;
            }
        }
        initSelectedImage();


        if (mainView == null)
        {
            mainView = GetComponentInParent<CCMainView>();
        }
        // The select panel shows only when a parent CCMainView exists and is in select mode.
        if (mainView != null && mainView.isSelect)
        {
            selectPanel.SetActive(true);
        }
        else
        {
            selectPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Reads "&lt;JsonFolderPath&gt;&lt;name&gt;.png" synchronously; any failure, such as a missing
    /// file, is logged and leaves the current sprite in place.
    /// </summary>
    private void LoadByIO(Image spriteImage, string path)
    {
        try
        {
            path = VirtualCCHelper.JsonFolderPath + path + ".png";
            FileStream files = new FileStream(path, FileMode.Open, FileAccess.Read);
            files.Seek(0, SeekOrigin.Begin);
            byte[] fileData = new byte[files.Length];
            files.Read(fileData, 0, (int)files.Length);
            files.Close();
            files.Dispose();
            files = null;
            int width1 = Screen.width;
            int height1 = Screen.height;
            // LoadImage replaces the texture's initial screen-sized dimensions with the image's
            // own.
            Texture2D texture = new Texture2D(width1, height1);
            texture.LoadImage(fileData);
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            spriteImage.sprite = sprite;
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }
    }

    /// <summary>
    /// Loads the same PNG through WWW as a coroutine and assigns a sprite only when the request
    /// reports no error.
    /// </summary>
    private System.Collections.IEnumerator LoadSprite(Image spriteImage, string path)
    {
        path = VirtualCCHelper.JsonFolderPath + path + ".png";

        WWW www = new WWW(path);
        yield return www;
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            if (sprite != null)
            {
                spriteImage.sprite = sprite;
            }
        }
    }

    /// <summary>
    /// Sets the tick sprite to "gou_hover" when selected and to "gou" otherwise, both loaded from
    /// Resources.
    /// </summary>
    private void initSelectedImage()
    {
        if (_mapInfo.selected)
        {
            Sprite imgSprite = Resources.Load("Textures/Main/gou_hover", typeof(Sprite)) as Sprite;
            selectedImage.GetComponent<Image>().sprite = imgSprite;
        }
        else
        {
            Sprite imgSprite = Resources.Load("Textures/Main/gou", typeof(Sprite)) as Sprite;
            selectedImage.GetComponent<Image>().sprite = imgSprite;
        }
    }


    /// <summary>
    /// Each operation hides the panel, then passes the bound map info to the main view found in
    /// initItem or onSelectedPanelClicked.
    /// </summary>
    public void onDeleteButton1Clicked()
    {
        operationPanel.SetActive(false);
        mainView.deleteItem(_mapInfo);

    }

    public void onCopyButton1Clicked()
    {
        operationPanel.SetActive(false);
        mainView.copyItem(_mapInfo);

    }

    public void onMoveToButton1Clicked()
    {
        operationPanel.SetActive(false);
        mainView.moveToItem(_mapInfo);
    }

    public void onRenameButton1Clicked()
    {
        operationPanel.SetActive(false);
        mainView.reNameItem(_mapInfo);
    }

}
