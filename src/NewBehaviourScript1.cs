using Sabresaurus.SabreCSG;
using UnityEngine;

public class NewBehaviourScript1 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GameObject gameObject = new GameObject("huding");
        CSGModelBase csgModelBase = gameObject.AddComponent<CSGModelBase>();
        // The brush is added first and Build runs after, so the built model includes the cylinder.
        csgModelBase.CreateBrush(PrimitiveBrushType.Cylinder, new Vector3(0,0,0));
        csgModelBase.Build(true);
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(Input.mousePosition);
    }
}
