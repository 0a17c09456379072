/*
 * Binds the LoadSkyBox setting to an on/off toggle pair. The initial state comes from the config,
 * which InitParaConfig loads with a default of on. Whichever toggle becomes checked saves the new
 * value.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;


public class ParaSkyBox : MonoBehaviour
{
    [SerializeField]
    public Toggle toggleOn;
    [SerializeField]
    public Toggle toggleClose;
    void Start()
    {
        toggleOn.isOn = VirtualCCHelper.ParaConfig.LoadSkyBox;
        toggleClose.isOn = !VirtualCCHelper.ParaConfig.LoadSkyBox;
        // Listeners are attached only after the initial state is shown, so Start writes nothing.
        toggleOn.onValueChanged.AddListener(OnValChangedOn);
        toggleClose.onValueChanged.AddListener(OnValChangedClose);
    }
    private void OnValChangedOn(bool check)
    {
        // Acts only when this toggle turns on; a false call is ignored.
        if (check)
        {
            VirtualCCHelper.ParaConfig.LoadSkyBox = true;
            SetPlayerPrefs();
        }
    }
    private void OnValChangedClose(bool check)
    {
        if (check)
        {
            VirtualCCHelper.ParaConfig.LoadSkyBox = false;
            SetPlayerPrefs();
        }
    }
    private void SetPlayerPrefs()
    {
        PlayerPrefs.SetInt("ParaConfigLoadSkyBox", VirtualCCHelper.TransBoolToInt(VirtualCCHelper.ParaConfig.LoadSkyBox));
    }
}
