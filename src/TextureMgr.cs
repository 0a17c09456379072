/*
 * Applies this button's assigned texture to the shared profile, 2D and 3D materials in
 * VirtualCCHelper when clicked; without a Button component no click handler is added.
 */
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;

public class TextureMgr : MonoBehaviour {

    public Texture2D texture2D;
    // Use this for initialization
    void Start()
    {
        Button btn = GetComponent<Button>();
        if(btn != null)
        {
            btn.onClick.AddListener(() => { DoClickBtn(); });
        }
        
    }

    void DoClickBtn()
    {
        VirtualCCHelper.ProfileMat.mainTexture = texture2D;
        VirtualCCHelper.TwoDMat.mainTexture = texture2D;
        VirtualCCHelper.ThreeDMat.mainTexture = texture2D;
    }

}
