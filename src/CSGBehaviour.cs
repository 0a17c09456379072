using Sabresaurus.SabreCSG;
using UnityEngine.SceneManagement;
using UnityEngine;

//用来csgcreate创建,房间，仅供测试
public class CSGBehaviour : MonoBehaviour
{
    private GameObject winterGarden;
    private CSGModelBase csg;

    /// <summary>
    /// A MonoBehaviour constructor runs in ways Unity does not control, and can run more than once.
    /// The GameObject is therefore created in Awake, which Unity runs once.
    /// </summary>
    public CSGBehaviour()
    {
    }

    private void Awake()
    {
        WinterGarden = new GameObject();
        CSG = WinterGarden.AddComponent<CSGModelBase>();
    }
    public GameObject WinterGarden
    {
        get { return winterGarden; }
        set { winterGarden = value; }
    }
    public CSGModelBase CSG
    {
        get { return csg; }
        set { csg = value; }
    }

    /// <summary>
    /// The brush is added to the csg argument, not to the CSG property.
    /// </summary>
    public void CreateCustomBrush(string name, CSGModelBase csg, Polygon[] polygons, CSGMode mode)
    {
        var brush = csg.CreateCustomBrush(polygons);
        brush.name = name;
        brush.GetComponent<PrimitiveBrush>().Mode = mode;
    }
}
