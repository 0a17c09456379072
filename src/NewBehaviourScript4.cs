/*
 * Scratch harness for the undo system, SabreCSG brushes, rotations, a graph traversal, Vectrosity
 * lines and a FairyGUI panel. Update is the only method that reacts to input: A and S call Undo
 * and Redo on the shared UndoRedoManager instance and log the entiy's Name, and the up arrow opens
 * and disposes an empty UndoTransaction. The Test methods are independent of each other, and none
 * of them reads or writes the class's fields.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.App.Module.Design;
using Assets.Scripts.UI;
using Assets.Scripts.Utils;
using FairyGUI;
using Sabresaurus.SabreCSG;
using UndoMethods;
using UnityEngine;
using Vectrosity;

public class NewBehaviourScript4 : MonoBehaviour
{
    public object OnSubmit { get; private set; }

    /// <summary>
    /// Holds a counter and a name whose changes are recorded on UndoRedoManager as inverse actions
    /// that take the Entiy or the old name as their argument.
    /// </summary>
    private class Entiy
    {
        public int i = 1;
        private string _name = "InitName";

        /// <summary>
        /// Add and Sub each push the other as their inverse with this as the argument, so undoing
        /// an add runs Sub, which itself pushes Add again; e.g. i goes 1 to 2 on Add and back to 1
        /// when that entry is undone.
        /// </summary>
        public void Add()
        {
            Debug.Log("add before = " + i);
            i = i + 1;
            Debug.Log("add after = " + i);
            UndoRedoManager.Instance().Push<Entiy>((entiy) => { entiy.Sub(); }, this, "add");
        }

        public void Sub()
        {
            Debug.Log("sub before = " + i);
            i = i - 1;

            Debug.Log("sub after = " + i);
            UndoRedoManager.Instance().Push<Entiy>((entiy) => { entiy.Add(); }, this, "sub");
        }

        public string Name
        {
            get { return _name; }
            set
            {
                // The old _name is passed to Push before the assignment, so the entry restores the
                // previous value; assigning first would record the new one. The entry restores
                // through this property, so each restore pushes a further entry.
                UndoRedoManager.Instance().Push<string>((name) => { this.Name = name; }, _name, "changname");
                _name = value;
            }
        }

        /// <summary>
        /// Same increment as Add but with no Push, so this change cannot be undone.
        /// </summary>
        public void Test()
        {
            Debug.Log("test before = " + i);
            i = i + 1;
            Debug.Log("test after = " + i);
        }


    }

    private Entiy entiy = new Entiy();
    
   
    private int m=1;

    private int i;

    public TextInput TextInput;

    private Biaozhu biaozhu;
    
    void Start()
    {
       
    }

    void Test1()
    {
        GameObject gameObject = new GameObject("csg");
        CSGModelBase csgModelBase = gameObject.AddComponent<CSGModelBase>();
        csgModelBase.CreateBrush(PrimitiveBrushType.Cube, new Vector3(1, 1, 1), new Vector3(1, 1, 1));
        csgModelBase.Build(true);

        var ofs = 0.1f;
        // All three points lie at y = ofs, so Unity's three-point constructor gives the horizontal
        // plane with normal (0, 1, 0) and distance -0.1.
        Plane clipPlane = new Plane(
            new Vector3(0, ofs, 0),
            new Vector3(1, ofs, 1),
            new Vector3(1, ofs, 0));

        PrimitiveBrush primitiveBrush = gameObject.GetComponentInChildren<PrimitiveBrush>();

        GameObject clipResult = ClipUtility.ApplyClipPlane(primitiveBrush, clipPlane, false);
        csgModelBase.Build(true);
    }
    
    void Test()
    {
        Quaternion quaternion=Quaternion.Euler(30,23,45);
        Vertex ver1 = new Vertex(quaternion*Vector3.zero,Vector3.up,Vector2.zero);
        Vertex ver2 = new Vertex(quaternion*Vector3.forward,Vector3.up,Vector2.zero);
        Vertex ver3 = new Vertex(quaternion*Vector3.right,Vector3.up,Vector2.zero);
        Vertex ver4 = new Vertex(quaternion*new Vector3(1,0,6),Vector3.up,Vector2.zero);
        // The corners are listed zero, forward, (1,0,6), right so the outline goes around the quad
        // without crossing; all four start in the y = 0 plane, so the shared rotation keeps them
        // coplanar.
        Polygon polygon=new Polygon(new Vertex[]{ver1,ver2,ver4,ver3},null);
        GameObject gameObject = new GameObject("csg");
        CSGModelBase csgModelBase = gameObject.AddComponent<CSGModelBase>();
        csgModelBase.CreateCustomBrush(new Polygon[] { polygon } );
        UVUtil.AutoUV(csgModelBase);
        csgModelBase.Build(true);
    }

    void Test3()
    {
        Quaternion quaternion=Quaternion.Euler(45,21,32);

        Vector3 vector3=new Vector3(103,12,22);
        Vector3 vector1 = quaternion * vector3;
        
        // Applying the inverse after the rotation undoes it, so this logs (103, 12, 22) up to
        // float rounding.
        Debug.Log(Quaternion.Inverse(quaternion)*vector1);
    }
    
    void Test4()
    {
        List<Vector3> points=new List<Vector3>(){new Vector3(-5,-9,3),new Vector3(-5,0,7),new Vector3(10,16,12)};
        // The normal is (19, -60, 135). q1 turns it onto the z axis, so all three rotated points
        // share one z: z1 = dot(p0, normal) / |normal| = 850 / 148.95, about 5.71, the plane's
        // distance from the origin.
        Vector3 normal = Vector3.Cross(points[0]-points[1],points[2]-points[1]);
        Quaternion q1=Quaternion.FromToRotation(normal,Vector3.forward);
        float z1 = (q1 * points[0]).z;
    }

    void Test5()
    {
        List<GraphTraverse<Vector3>.Edge> edgeses=new List<GraphTraverse<Vector3>.Edge>();
        List<GraphTraverse<Vector3>.Vertex> vertexs = new List<GraphTraverse<Vector3>.Vertex>();
        // As an undirected graph the four edges form the single cycle v0-v1-v2-v3-v0; edge
        // directions and the order in the edges list are mixed.
        var v0 = new GraphTraverse<Vector3>.Vertex(new Vector3(-1, -5));
        var v1 = new GraphTraverse<Vector3>.Vertex(new Vector3(1, 0));
        var v2 = new GraphTraverse<Vector3>.Vertex(new Vector3(1, 1));
        var v3 = new GraphTraverse<Vector3>.Vertex(new Vector3(0, 1));
        
        var e0 = new GraphTraverse<Vector3>.Edge();
        e0.startVertex = v0;
        e0.endVertex = v1;
        var e1 = new GraphTraverse<Vector3>.Edge();
        e1.startVertex = v0;
        e1.endVertex = v3;
        var e2 = new GraphTraverse<Vector3>.Edge();
        e2.startVertex = v2;
        e2.endVertex = v1;

        var e3 = new GraphTraverse<Vector3>.Edge();
        e3.startVertex = v3;
        e3.endVertex = v2;
        edgeses.Add(e2);
        edgeses.Add(e3);
        edgeses.Add(e0);
        edgeses.Add(e1);
        vertexs.Add(v0);
        vertexs.Add(v1);
        vertexs.Add(v2);
        vertexs.Add(v3);
        
        GraphTraverse<Vector3> graphTraverse=new GraphTraverse<Vector3>();
        graphTraverse.AppendGraphData(vertexs, edgeses);
        graphTraverse.DFSTraverse(true);
        Debug.Log(graphTraverse.getPolygon().Count);
        foreach (var vertices in graphTraverse.getPolygon())
        {
            foreach(var ssss in vertices)
            Debug.Log(ssss.data);
        }

    }

    void Test6()
    {
        List<Vector2> vector2s = new List<Vector2>();
        
        vector2s.Add(new Vector2(0,0));
        vector2s.Add(new Vector2(1,0));
        vector2s.Add(new Vector2(1,1));
        vector2s.Add(new Vector2(0,1));

        VectorLine line=new VectorLine("line",vector2s,1,LineType.Continuous);
        line.color = Color.red;
        line.Draw();
        // For this unit square both the vertex average and the area centroid are (0.5, 0.5), which
        // is where the cube ends up.
        Dest.Math.Polygon2 polygon2=new Dest.Math.Polygon2(vector2s.ToArray());
        Debug.Log(polygon2.CalcCenter());
        GameObject gameObject=GameObject.CreatePrimitive(PrimitiveType.Cube);
       
        gameObject.transform.position = polygon2.CalcCenter();
        
    }

    public void Test7()
    {
        // The Design package is added before LoadUI asks for its Biaozhu component. The submit
        // handler goes on child 1 of the component read as a label, so that child has to be a text
        // input.
        UIPackage.AddPackage("UI/Design");
        GameObject gameObject = FairGuiUtil.LoadUI("Design", "Biaozhu");
        UIPanel panel = gameObject.GetComponent<UIPanel>();
        GComponent component = panel.ui;
        
        component.SetPosition(3,3,3);
        component.SetScale(0.05f,0.05f);
        component.asLabel.GetChildAt(1).asTextInput.onSubmit.Add(OnSub);

    }

    private void OnSub(EventContext context)
    {
    }
    
    // Update is called once per frame
    void Update()
    {

        // A undoes and S redoes the latest entry; logging Name after each shows what any
        // name-restoring entry changed.
        if (Input.GetKeyDown(KeyCode.A))
        {
             UndoRedoManager.Instance().Undo();
             Debug.Log(entiy.Name);
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            UndoRedoManager.Instance().Redo();
            Debug.Log(entiy.Name);
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // The transaction wraps only a log call and is disposed when the using block ends.
            using (UndoTransaction transaction = new UndoTransaction("test"))
            {
                Debug.Log("test transaction");
            }
        }
        
    }
}
