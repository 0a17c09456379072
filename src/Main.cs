using UnityEngine;
public class Main : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
    public MAINDXFREAD READ;
    public MINEDxF MINE;

    void OnGUI()
    {
        // Each button turns one demo on and the other off, so only one of the two components runs
        // at a time.
        if (GUILayout.Button("Red  DEMO"))
        {
            READ.enabled= true; MINE.enabled = false;
        }
        if(GUILayout.Button("RedWrite  DEMO"))
        {
            READ.enabled=false; MINE.enabled=true;
        }
       

       
    }

    // Update is called once per frame
    void Update () {
    }
}
