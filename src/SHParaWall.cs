/*
 * Binds two toggles to the shared model export suffix. Start sets the toggles from
 * SunHouseHelper.CCModelFileSuffix. The listeners then store the newly chosen suffix and persist
 * it to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Comm.Scripts;
using DG.Tweening;

public class SHParaWall : MonoBehaviour
{

    [SerializeField]
    public Toggle toggleFBX;
    [SerializeField]
    public Toggle toggleOBJ;

    // Use this for initialization
    void Start()
    {
   
        // Any value other than exactly "fbx", including null, selects OBJ.
        if (SunHouseHelper.CCModelFileSuffix == "fbx")
        {
            toggleFBX.isOn = true;
            toggleOBJ.isOn = false;
        }
        else
        {
            toggleFBX.isOn = false;
            toggleOBJ.isOn = true;
        }
        // The listeners are added after the initial isOn assignments, so the startup state does
        // not write to PlayerPrefs.
        toggleFBX.onValueChanged.AddListener(OnValChangedFBX);
        toggleOBJ.onValueChanged.AddListener(OnValChangedOBJ);
    }
    void OnValChangedFBX(bool check)
    {

        // Only the toggle that turns on acts; any off event is ignored.
        if (check == true)
        {
            SunHouseHelper.CCModelFileSuffix = "fbx";
            SetPlayerPrefs();
        }


    }


    void OnValChangedOBJ(bool check)
    {

        if (check == true)
        {
            SunHouseHelper.CCModelFileSuffix = "obj";
            SetPlayerPrefs();
        }

    }

    void SetPlayerPrefs()
    {
        PlayerPrefs.SetString("ParaExportMode", SunHouseHelper.CCModelFileSuffix);
    }
}
