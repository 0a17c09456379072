/*
 * Spawns a FairyGUI arrow-button prefab in a 3D scene. Awake shrinks its panel to 0.005 scale,
 * centres it and renders it through the "3DCamera" object, and SetLayer moves the whole hierarchy
 * onto one layer.
 */
using FairyGUI;
using UnityEngine;

public class ArrowButton : MonoBehaviour
{
    public UIPanel uiPanel;
    public GButton GetGbutton {
        get{
            return uiPanel.ui.asButton;
        }
    }
    public static  ArrowButton Create()
    {

        var originObj = Instantiate(Resources.Load<GameObject>("Prefab/ArrowButton"));

        return originObj.GetComponentInChildren<ArrowButton>(); ;

    }
    public void Awake()
    {
        Debug.Log(transform.position);

        var scale = 0.005f;
        uiPanel.ui.SetScale(scale, scale);
        
        Debug.Log(uiPanel.ui.actualWidth + " " + uiPanel.ui.actualHeight);

        // Shifting by minus half the scaled size puts the panel's centre, not its top-left corner,
        // at the origin.
        uiPanel.ui.position = new Vector3(-uiPanel.ui.actualWidth / 2, -uiPanel.ui.actualHeight / 2);

        uiPanel.ui.container.renderCamera = GameObject.Find("3DCamera").GetComponent<Camera>();

    }

    public void SetLayer(int layer)
    {
        var trans = GetComponentsInChildren<Transform>();
        foreach (var item in trans)
        {
            item.gameObject.layer = layer;
        }
    }

}
