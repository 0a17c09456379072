/*
 * Clones ForeverObject once per application run, guarded by a static flag, and keeps that clone
 * alive across scene loads.
 */
using UnityEngine;

public class ForeverManager : MonoBehaviour
{

    private GameObject cloneForeverObject;

    public GameObject ForeverObject;
    public static bool IsLoadSocketObject = false;

    // Use this for initialization
    void Start()
    {

        if (!IsLoadSocketObject)
        {
            cloneForeverObject = (GameObject)GameObject.Instantiate(ForeverObject, transform.position, transform.rotation);
            IsLoadSocketObject = true;
        }

        // Later instances find the flag set, leave cloneForeverObject null and skip this.
        if (cloneForeverObject != null)
            DontDestroyOnLoad(cloneForeverObject);
    }

}
