/*
 * Offers a save action: it shows a confirmation dialog built from a prefab loaded in Start, and
 * saves the drawing through ccCenterView only when the user confirms.
 */
using System;
using Assets.Scripts.Views;
using UnityEngine;

public class TopCenterMgr : MonoBehaviour{
    public CCCenterView ccCenterView;

    /// <summary>
    /// 确认保存视图Prefab
    /// </summary>
    UnityEngine.Object identifyPrefab;
    // Use this for initialization
    void Start () {
        identifyPrefab = Resources.Load("Prefab/UI/IdentifyConfirm", typeof(GameObject));
    }
    // Update is called once per frame
    void Update () {
		
	}

    public void DoSave(){
        // identifyPrefab is loaded in Start, so DoSave needs Start to have run. Each call makes a
        // new dialog with its own handler, and declining does nothing.
        GameObject identifyConfirmPrefab = (GameObject)Instantiate(identifyPrefab);
        identifyConfirmPrefab.SetActive(true);
        IdentifyConfirmManager identifyConfirmManager = identifyConfirmPrefab.GetComponent<IdentifyConfirmManager>();
        if (identifyConfirmManager != null)
        {
            identifyConfirmManager.UpdateLabel("是否保存绘图数据？");
            identifyConfirmManager.OnIdentifyConfirm += delegate (bool value)
            {
                if(value == true){
                    ccCenterView.SaveCC();
                } else {
                }
            };
        }
    }
}
