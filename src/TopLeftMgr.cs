/*
 * Asks for confirmation before going back one scene. DoPre spawns the confirmation prefab loaded
 * in Start, sets its question text, and calls LevelSelect.PreLevel only when the answer is true.
 */
using UnityEngine;


public class TopLeftMgr : MonoBehaviour
{
    public LevelSelect levelSelect;

    UnityEngine.Object identifyPrefab;
    // Use this for initialization
    void Start ()
    {
        identifyPrefab = Resources.Load("Prefab/UI/IdentifyConfirm", typeof(GameObject));
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void DoPre()
    {
        // Each call creates a new dialog; the prefab is loaded in Start, so DoPre relies on Start
        // having run.
        GameObject obj = UnityEngine.Object.Instantiate(identifyPrefab) as GameObject;
        obj.SetActive(true);

        IdentifyConfirmManager identifyMgr = obj.GetComponent<IdentifyConfirmManager>();
        if(identifyMgr != null)
        {
            identifyMgr.UpdateLabel("是否返回主场景？");

            // A false answer does nothing here.
            identifyMgr.OnIdentifyConfirm += (bool value) =>
              {
                  if (value)
                  {
                      levelSelect.PreLevel();
                  }
              };
        }
    }
 }
