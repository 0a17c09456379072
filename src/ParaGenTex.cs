/*
 * Ties an on/off toggle pair to the shared LoadGenTex setting. Start shows the current value. When
 * either toggle becomes checked, it writes its value to the config and to the PlayerPrefs key that
 * InitParaConfig reads at launch.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;
public class ParaGenTex : MonoBehaviour
{
    [SerializeField]
    public Toggle toggleOn;
    [SerializeField]
    public Toggle toggleClose;
    void Start()
    {
        toggleOn.isOn = VirtualCCHelper.ParaConfig.LoadGenTex;
        toggleClose.isOn = !VirtualCCHelper.ParaConfig.LoadGenTex;
        // Listeners are attached after the initial isOn values are set, so showing the stored
        // value does not save it again.
        toggleOn.onValueChanged.AddListener(OnValChangedOn);
        toggleClose.onValueChanged.AddListener(OnValChangedClose);
    }
    private void OnValChangedOn(bool check)
    {
        // Only a call with true acts, so the toggle that turns on decides the value and a false
        // call changes nothing.
        if (check)
        {
            VirtualCCHelper.ParaConfig.LoadGenTex = true;
            SetPlayerPrefs();
        }
    }
    private void OnValChangedClose(bool check)
    {
        if (check)
        {
            VirtualCCHelper.ParaConfig.LoadGenTex = false;
            SetPlayerPrefs();
        }
    }
    private void SetPlayerPrefs()
    {
        PlayerPrefs.SetInt("ParaConfigLoadGenTex", VirtualCCHelper.TransBoolToInt(VirtualCCHelper.ParaConfig.LoadGenTex));
    }
}
