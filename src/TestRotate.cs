using UnityEngine;

public class TestRotate : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Self-space rotations apply in sequence, so swapping these two calls gives a different
        // final orientation.
        transform.Rotate(new Vector3(90,0,0),Space.Self);
        transform.Rotate(new Vector3(0,90,0),Space.Self);
        
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
