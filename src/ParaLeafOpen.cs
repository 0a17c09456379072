/*
 * Shows and edits the default leaf opening way as four toggles, one for each LeafOpenWay value
 * handled here. Start checks the toggle that matches the shared config. After that, each toggle
 * that becomes checked stores its value in the config and saves it as an integer under the
 * PlayerPrefs key that InitParaConfig reads at launch.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;
public class ParaLeafOpen : MonoBehaviour
{
    [SerializeField]
    public Toggle toggleInLeft;
    [SerializeField]
    public Toggle toggleInRight;
    [SerializeField]
    public Toggle toggleOutLeft;
    [SerializeField]
    public Toggle toggleOutRight;
    void Start()
    {
        if (VirtualCCHelper.ParaConfig.LeafDefaultOpenWay == LeafOpenWay.InwardLeft)
        { 
            toggleInLeft.isOn = true;
        }
        else if (VirtualCCHelper.ParaConfig.LeafDefaultOpenWay == LeafOpenWay.InwardRight)
        {
            toggleInRight.isOn = true;
        }
        else if (VirtualCCHelper.ParaConfig.LeafDefaultOpenWay == LeafOpenWay.OutwardLeft)
        {
            toggleOutLeft.isOn = true;
        }
        else if(VirtualCCHelper.ParaConfig.LeafDefaultOpenWay == LeafOpenWay.OutwardRight)
        {
            toggleOutRight.isOn = true;
        }
        else
        {
            // Any other stored value only checks the InwardLeft toggle. The config itself keeps
            // that value until a toggle changes it.
            toggleInLeft.isOn = true;
        }

        // Listeners come after the initial check, so Start does not save the loaded value back.
        toggleInLeft.onValueChanged.AddListener(OnValChangedInLeft);
        toggleInRight.onValueChanged.AddListener(OnValChangedInRight);
        toggleOutLeft.onValueChanged.AddListener(OnValChangedOutLeft);
        toggleOutRight.onValueChanged.AddListener(OnValChangedOutRight);
    }
    private void OnValChangedInLeft(bool check)
    {
        // A call with false is ignored, so only the toggle that turns on writes the setting.
        if (check)
        {
            VirtualCCHelper.ParaConfig.LeafDefaultOpenWay = LeafOpenWay.InwardLeft;
            SetPlayerPrefs();
        }
    }
    private void OnValChangedInRight(bool check)
    {
        if (check)
        {
            VirtualCCHelper.ParaConfig.LeafDefaultOpenWay = LeafOpenWay.InwardRight;
            SetPlayerPrefs();
        }
    }
    private void OnValChangedOutLeft(bool check)
    {
        if (check)
        {
            VirtualCCHelper.ParaConfig.LeafDefaultOpenWay = LeafOpenWay.OutwardLeft;
            SetPlayerPrefs();
        }
    }
    private void OnValChangedOutRight(bool check)
    {
        if (check)
        {
            VirtualCCHelper.ParaConfig.LeafDefaultOpenWay = LeafOpenWay.OutwardRight;
            SetPlayerPrefs();
        }
    }
    private void SetPlayerPrefs()
    {
        // The enum is saved as its integer value, which InitParaConfig casts back to LeafOpenWay.
        PlayerPrefs.SetInt("ParaConfigLeafDefaultOpenWay", (int)VirtualCCHelper.ParaConfig.LeafDefaultOpenWay);
    }
}
