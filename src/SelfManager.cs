/*
 * Draws an outline for a model piece with a LineRenderer on a child named LineFrame, creating that
 * child when absent. Setting Vertices4World or ptNumber redraws the outline from the stored
 * vertices, choosing the drawing order from the point count and typeName. Setting FullLine to 0
 * swaps in a half-line material. EnterMode notifications turn the outline on in two-dimensional
 * mode and off in three-dimensional mode. Refresh puts the object back at LocalPos and rebuilds
 * its MeshCollider. OutLine false stops every outline change.
 */
using Assets.Scripts.Comm;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelfManager : MonoBehaviour
{
    public Vector3 LocalPos; //模型相对于父节点得PIVOT
    /// <summary>
    /// Backing array for Vertices4World; assigning this field directly skips the redraw that the
    /// property setter triggers.
    /// </summary>
    public Vector3[] verticesWorld;
    public Vector3[] Vertices4;
    private int _ptNumber;
    public string typeName;
    private Material _fullLineMat;
    private Material _halfLineMat;
    public Vector3[] Vertices4World
    {
        get { return verticesWorld; }
        set
        {
            SetVertices(value);
        }
    }

    //0:立面  其他：4
    public int ptNumber
    {
        get { return _ptNumber; }
        set
        {
            SetPtNumber(value);
        }
    }

    /// <summary>
    /// Starts at 1; only the value 0 changes anything in SetLine(int).
    /// </summary>
    private int fullLine = 1;
    public int FullLine
    {
        get
        {
            return fullLine;
        }
        set
        {
            SetLine(value);
        }
    }

    public bool OutLine = true;
    public GameObject OwnGameObject;
    /// <summary>
    /// Stores the value even when OutLine is false, but acts only on 0. It finds or creates
    /// LineFrame and gives it the HalfLine material, loaded once from Resources and cached. Other
    /// values leave the current material in place.
    /// </summary>
    private void SetLine(int value)
    {
        fullLine = value;
        if (!OutLine)
        {
            return;
        }
        if (fullLine == 0)
        {
            LineRenderer lr = null;
            // If several children are named LineFrame, the loop keeps the last one.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.name == "LineFrame")
                    lr = transform.GetChild(i).GetComponent<LineRenderer>();
            }
            if (lr == null)
            {
                GameObject objLine = new GameObject();
                objLine.transform.SetParent(gameObject.transform);
                // Offsets the line by -0.001 on local z, just off the model's own plane.
                objLine.transform.localPosition = new Vector3(0, 0, -0.001f);
                objLine.name = "LineFrame";
                lr = objLine.AddComponent<LineRenderer>();
            }
            if (_halfLineMat == null)
            {
                string path = "Materials/HalfLine";
                _halfLineMat = Resources.Load<Material>(path);
            }
            lr.material = _halfLineMat;
        }


    }

    // Use this for initialization
    void Start()
    {
        // Subscribes to EnterMode notifications, which the method of the same name handles.
        NotificationCenter.DefaultCenter().AddObserver(this, "EnterMode");
    }
    
    void EnterMode(Notification note)
    {
        if (!OutLine)
        {
            return;
        }
        // A notification without data changes nothing; otherwise data is cast to string.
        if (note.data != null)
        {
            string mode = (string)note.data;
            LineRenderer lr = null;
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.name == "LineFrame")
                    lr = transform.GetChild(i).GetComponent<LineRenderer>();
            }
            
            
            if (mode == "TwoMode")//二维模式
            {
                // Glass keeps its outline hidden even in two-dimensional mode.
                if (typeName == "Glass")
                {
                    return;
                }
                // With no LineFrame child yet, a mode change has nothing to toggle.
                if (lr != null)
                {
                    lr.enabled = true;
                }
            }
            else if (mode == "ThreeMode")//三维模式
            {
                if (lr != null)
                {
                    lr.enabled = false;
                }
            }
            else
            {
            }
        }
    }
    private void SetVertices(Vector3[] value)
    {
        verticesWorld = value;
        SetLine();
    }

    private void SetPtNumber(int value)
    {

        _ptNumber = value;
        SetLine();
    }

    private void SetLine()
    {
        if (!OutLine)
        {
            return;
        }
        try
        {
            LineRenderer lr = null;
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.name == "LineFrame")
                    lr = transform.GetChild(i).GetComponent<LineRenderer>();
            }
            if (lr == null)
            {
                GameObject objLine = new GameObject();
                objLine.transform.SetParent(gameObject.transform);
                objLine.transform.localPosition = new Vector3(0, 0, -0.001f);
                objLine.name = "LineFrame";
                lr = objLine.AddComponent<LineRenderer>();
            }
            Vector3[] arr = new Vector3[_ptNumber];
            List<Vector3> li = new List<Vector3>();
            //每个Vertices4World的点是按顺序的
            if (_ptNumber == 3)
            {
                // Three and five points are drawn in stored order as an open line.
                lr.positionCount = _ptNumber;
                for (int i = 0; i < _ptNumber; i++)
                {
                    Vector3 v = new Vector3(Vertices4World[i].x, Vertices4World[i].y, Vertices4World[i].z);
                    lr.SetPosition(i, v);
                }
            }
            if (_ptNumber == 4)
            {
                // Four points give five positions that visit index 3 before 2 and end at the
                // start: 0,1,3,2,0.
                lr.positionCount = (_ptNumber + 1);
                lr.SetPosition(0, Vertices4World[0]);
                lr.SetPosition(1, Vertices4World[1]);
                lr.SetPosition(2, Vertices4World[3]);
                lr.SetPosition(3, Vertices4World[2]);
                lr.SetPosition(4, Vertices4World[0]);
            }
            if (_ptNumber == 5)
            {
                lr.positionCount = _ptNumber;
                for (int i = 0; i < _ptNumber; i++)
                {
                    Vector3 v = new Vector3(Vertices4World[i].x, Vertices4World[i].y, Vertices4World[i].z);
                    lr.SetPosition(i, v);
                }
            }
            if (_ptNumber == 8)
            {
                // Glass with eight vertices draws 0,1,3,7,6,0, but the Glass check below disables
                // the renderer anyway.
                if (typeName == "Glass")
                {
                    lr.positionCount = 6;
                    lr.SetPosition(0, Vertices4World[0]);
                    lr.SetPosition(1, Vertices4World[1]);
                    lr.SetPosition(2, Vertices4World[3]);
                    lr.SetPosition(3, Vertices4World[7]);
                    lr.SetPosition(4, Vertices4World[6]);
                    lr.SetPosition(5, Vertices4World[0]);
                }
                else if (Vertices4World.Length == _ptNumber)
                {
                    // Other eight-point pieces draw nine positions only when exactly eight
                    // vertices are stored: 2,0,1,3,4,6,7,5,4.
                    lr.positionCount = (_ptNumber + 1);
                    lr.SetPosition(0, Vertices4World[2]);
                    lr.SetPosition(1, Vertices4World[0]);
                    lr.SetPosition(2, Vertices4World[1]);
                    lr.SetPosition(3, Vertices4World[3]);
                    lr.SetPosition(4, Vertices4World[4]);
                    lr.SetPosition(5, Vertices4World[6]);
                    lr.SetPosition(6, Vertices4World[7]);
                    lr.SetPosition(7, Vertices4World[5]);
                    lr.SetPosition(8, Vertices4World[4]);
                }
            }
            // Glass returns here before width, material and shadow settings are applied, so its
            // line stays disabled.
            if (typeName == "Glass")
            {
                lr.enabled = false;
                return;
            }
            // ArcBar replaces any layout above with its vertices in stored order; a count of 0
            // returns before styling.
            if (typeName == "ArcBar")
            {
                if (_ptNumber == 0)
                    return;
                lr.positionCount = _ptNumber;
                for (int i = 0; i < _ptNumber; i++)
                {
                    lr.SetPosition(i, Vertices4World[i]);
                }
            }

            
            
            //把阴影去掉，阴影和颜色不搭调
            lr.receiveShadows = false;
            lr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            // A flat 0.5 curve keeps the width constant along the line; the actual width is 0.5
            // times VirtualCCHelper.LinerWidth.
            AnimationCurve cur = new AnimationCurve();
            cur.AddKey(0, 0.5f);
            cur.AddKey(1, 0.5f);
            lr.widthCurve = cur;
            lr.widthMultiplier = VirtualCCHelper.LinerWidth;

            // FullLine is loaded once and reused, and every redraw applies it, so a redraw after
            // FullLine was set to 0 replaces the half-line material.
            if (_fullLineMat == null)
            {
                //建立材质对象
                string matStr = "Materials/FullLine";
                _fullLineMat = Resources.Load<Material>(matStr);
            }
            
            lr.numCornerVertices = 90;
            lr.material = _fullLineMat;
            // Positions are read in LineFrame's local space.
            lr.useWorldSpace = false;
            lr.sortingOrder = 1;
            // Every branch leaves loop off; closed shapes close by repeating their first point
            // instead.
            if (lr.positionCount == 3)
            {
                lr.loop = false;
            }
            else if (lr.positionCount == 4)
            {
                lr.loop = false;
            }
            else if (lr.positionCount == 6)
            {
                lr.loop = false;
            }
            else
            {
                lr.loop = false;
            }
        }
        catch (System.Exception ex)
        {
            // Any failure, such as too few stored vertices for the point count, is only logged and
            // can leave the line partly updated.
            Debug.Log(ex);
        }
        
    }

    /// <summary>
    /// Resets the position to LocalPos at once and rebuilds the collider over the next frames.
    /// </summary>
    public void Refresh()
    {
        RefreshTransform();
        StartCoroutine(RefreshMeshCollider());
    }
    public void RefreshTransform()
    {
        transform.localPosition = LocalPos;
    }
    IEnumerator RefreshMeshCollider()
    {
        // Destroy takes effect at the end of the frame, so the 0.1 s wait lets the old collider go
        // before GetComponent checks again and a fresh one is added for the current mesh.
        MeshCollider mc = GetComponent<MeshCollider>();
        if (mc != null)
        {
            Destroy(mc);
        }
        yield return new WaitForSeconds(0.1f);
        try
        {
            mc = GetComponent<MeshCollider>();
            
            if (mc == null)
            {
                gameObject.AddComponent<MeshCollider>();
            }
        }
        catch (System.Exception)
        {
            Debug.LogError("Add Mesh Collider Error");
        }
        yield return null;
    }


}
