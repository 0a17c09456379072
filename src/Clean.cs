using UnityEngine;

public class Clean : MonoBehaviour
{

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Pressing C frees assets nothing references any more. The unload runs asynchronously.
        if (Input.GetKeyDown(KeyCode.C))
        {
            Resources.UnloadUnusedAssets();
        }
	}
}
