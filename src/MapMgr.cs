/*
 * Clicking this UI element stores its child Text's string in VirtualCCHelper.JsonFileName, then
 * has the GUI object's LevelSelect jump to level 5.
 */
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.Experimental.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapMgr : MonoBehaviour, IPointerClickHandler
{
    public int type;
    private LevelSelect levelSelect;
    // Use this for initialization
    void Start()
    {
        VirtualCCHelper.JsonFileName = null;
        // Needs a GameObject named "GUI" carrying LevelSelect, or clicks will fail.
        GameObject gui = GameObject.Find("GUI");
        levelSelect = gui.GetComponent<LevelSelect>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        SingleClick();
    }

    public void SingleClick()
    {
        // The name is set before the jump so the next level can read it.
        VirtualCCHelper.JsonFileName = GetComponentInChildren<Text>().text;
        levelSelect.JumpLevel(5);

    }
}
