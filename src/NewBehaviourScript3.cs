using UnityEngine;

public class NewBehaviourScript3 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Both objects are made empty at the origin. They are not kept in fields but stay in the
        // scene.
        GameObject one = new GameObject();
        GameObject two = new GameObject();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
