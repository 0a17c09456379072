/*
 * One tile in the map list, bound to a GALSARENMapInfo by initItem. It shows the map's name and
 * date, loads its thumbnail asynchronously from a PNG in the JSON folder, and reflects the map's
 * selected flag. The more button toggles an operation panel, and when opening it raises
 * onMoreButton so the list can close the panel that was open before. The panel's buttons pass
 * delete, copy, move and rename on to the parent CCMainView.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
 
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
 
using UnityEngine.UI;

public class CCMapItemView : MonoBehaviour {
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
    /// <summary>
    /// Found with GetComponentInParent by the more and select handlers; the four operation buttons
    /// use it without looking it up themselves.
    /// </summary>
    private CCMainView mainView;
	void OnEnable()
    {
        spriteImage = SpriteObject.GetComponent<Image>();
    }
 
    void Update () {
		
	}
	
	public void onMoreButtonClicked()
	{
		if (mainView == null)
		{
			mainView = GetComponentInParent<CCMainView>();
		}
		if (operationPanel.activeInHierarchy)
		{
			operationPanel.SetActive (false);
		} else {
			operationPanel.SetActive (true);
			// Only opening the panel notifies listeners; closing an open panel does not.
			if (onMoreButton != null)
				onMoreButton(operationPanel);
		}
	}


	public void onSelectedPanelClicked()
	{
        if (mainView == null)
        {
            mainView = GetComponentInParent<CCMainView>();
        }
        // Selection toggles only while the parent view is in select mode.
        if (mainView.isSelect)
        {
            _mapInfo.selected = !_mapInfo.selected;
            initSelectedImage();
        }
	}

	public void initItem(GALSARENMapInfo mapInfo){
		_mapInfo = mapInfo;

		if (spriteImage == null)
			spriteImage = SpriteObject.GetComponent<Image>();
        StartCoroutine(LoadSprite(spriteImage,_mapInfo.MapName));
        nameText.GetComponent<Text>().text = _mapInfo.MapName;
		if (_mapInfo.dateTime != null)
		{
			// Spaces become non-breaking (U+00A0) so the UI Text does not wrap inside the date,
			// keeping date and time on one line.
			if (_mapInfo.dateTime.Contains(" "))
				createText.GetComponent<Text>().text = _mapInfo.dateTime.Replace(" ", "\u00A0");
			else {
				createText.GetComponent<Text>().text = _mapInfo.dateTime;
			}
		} 
        // The selection flag lives on the shared GALSARENMapInfo, so a rebuilt tile shows the existing
        // selection.
        initSelectedImage();
    }

    /// <summary>
    /// Reads the whole PNG from disk and decodes it with LoadImage, which resizes the screen-sized
    /// texture to the image; any exception is only logged.
    /// </summary>
    IEnumerator LoadByIO(Image spriteImage, string path)
    {
        yield return null;
        try
        {
            path = VirtualCCHelper.JsonFolderPath + path+".png";

            FileStream files = new FileStream(path, FileMode.Open, FileAccess.Read);
            files.Seek(0, SeekOrigin.Begin);
            byte[] bytes = new byte[files.Length];

            files.Read(bytes, 0, (int)files.Length);

            files.Close();
            files.Dispose();
            files = null;
            int width = Screen.width;
            int height = Screen.height;
            Texture2D texture = new Texture2D(width, height);
            texture.LoadImage(bytes);
            Sprite spritetObj = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));

            spriteImage.sprite = spritetObj;
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }
    }

    IEnumerator LoadSprite(Image spriteImage, string path)
    {
        path = "file://" + VirtualCCHelper.JsonFolderPath + path + ".png";
         
        WWW www = new WWW(path);
        yield return www;
        // On a load error the tile keeps whatever sprite it already had.
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            if (sprite != null)
            {
                spriteImage.sprite = sprite;
            }
        }
    }

 
    private void initSelectedImage()
    {
        selectedImage.SetActive(_mapInfo.selected);
    }

	public void onDeleteButton1Clicked(){
        operationPanel.SetActive(false);
        mainView.deleteItem(_mapInfo);
	}
	public void onCopyButton1Clicked()
	{
		operationPanel.SetActive (false);
		mainView.copyItem (_mapInfo);
	}

	public void onMoveToButton1Clicked()
	{
		operationPanel.SetActive (false);
		mainView.moveToItem (_mapInfo);
	}

	public void onRenameButton1Clicked()
	{
		operationPanel.SetActive (false);
		mainView.reNameItem (_mapInfo);
	}
}
