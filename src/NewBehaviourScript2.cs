using UnityEngine;

/// <summary>
/// Empty placeholder component; Start does nothing when the scene runs.
/// </summary>
public class NewBehaviourScript2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
}
