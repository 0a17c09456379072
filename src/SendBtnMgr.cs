using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;

public class SendBtnMgr : MonoBehaviour
{
    private Button button;
    // Use this for initialization
    void Start()
    {
        // SendEnable is read once here. Later changes do not reach the button.
        button = GetComponent<Button>();
        if (button != null)
            button.interactable = VirtualCCHelper.SendEnable;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
