using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;

public class ProfileBtnMgr : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {   // 不在debug模式下 隐藏型材
        // When LoadDXF is off, the button is disabled and shrunk to 0.001 scale instead of being
        // deactivated.
        if (!VirtualCCHelper.ParaConfig.LoadDXF)
        {
            this.GetComponent<Button>().interactable = false;
            this.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
        }
    }
    /// <summary>
    /// The check runs again each time the object is activated.
    /// </summary>
    private void OnEnable()
    {
        // 不在debug模式下 隐藏型材
        if (!VirtualCCHelper.ParaConfig.LoadDXF)
        {
            this.GetComponent<Button>().interactable = false;
            this.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
        }
    }
    // Update is called once per frame
    void Update () {
		
	}
}
