using UnityEngine;

using TransformHandles;

/// <summary>
/// Start and Update are both empty, so attaching this has no effect.
/// </summary>
public class showplane : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
    }
	
    // Update is called once per frame
    void Update ()
    {
    }
}
