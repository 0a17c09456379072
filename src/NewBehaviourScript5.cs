using UnityEngine;

/// <summary>
/// Empty placeholder component; Start and Update both do nothing each frame.
/// </summary>
public class NewBehaviourScript5 : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
