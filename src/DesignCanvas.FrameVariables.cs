/*
 * Builds and removes the GameObjects that show the variable parts of frames: divided bars and
 * glass, corner bars, arc bars, glass holes and security bars. Each Add method copies a model
 * item's vertices, triangles, UVs and normals into a new Mesh on a prefab clone. It adds a
 * MeshCollider if the clone has none, fills the clone's SelfManager with a type name and outline
 * points, and parents the clone under the owning object. The clone is then stored in
 * item.AttachObject. The Clean methods destroy clones through those AttachObject references and
 * then clear the lists or null the fields. A Clean call followed by an Add call therefore redraws
 * a frame. The UI parameter overloads only pass on their Frame or Glass.
 */
using UnityEngine;
using Assets.Scripts.Comm;

//表示设计图纸的的元素整体列表
partial class DesignCanvas : MonoBehaviour
{
    /// <summary>
    /// 给FrameA添加显示
    /// </summary>
    /// <param name="frameA"></param>
    public void AddFrameAVariable(FrameA frameA)
    {
        // frameA.AttachObject must be set, because every clone below is parented under its
        // transform.
        if (frameA == null)
            return;
        GameObject frameObject = frameA.AttachObject;
        //添加Bar
        frameA.InFrameVariableBarList.ForEach(delegate (Bar item)
        {
            // The bar position enum becomes part of the name, e.g. a top bar is named
            // "VariableBar_Top".
            GameObject _barObject = (GameObject)Instantiate(_barPrefab);
            _barObject.name = "VariableBar_" + item._barPosition;

            MeshFilter mf_f = _barObject.GetComponent<MeshFilter>();
            // Vertices are assigned before triangles because Unity checks triangle indices against
            // the vertex count the mesh already has.
            Mesh trimMesh_f = new Mesh();
            trimMesh_f.vertices = item.Vertices;
            trimMesh_f.triangles = item.Triangles;
            trimMesh_f.uv = item.UVS;
            trimMesh_f.normals = item.Normals;
            mf_f.mesh = trimMesh_f;
            // A collider is added only when the prefab has none; a newly added MeshCollider takes
            // the mesh from the MeshFilter, so the mesh is assigned first.
            MeshCollider mc_f = _barObject.GetComponent<MeshCollider>();
            if (mc_f == null)
            {
                _barObject.AddComponent<MeshCollider>();
            }

            // This is set while the clone has no parent, so CenterPtM3 is a world position;
            // SetParent below keeps world position by default, so the bar stays there.
            _barObject.transform.localPosition = item.CenterPtM3;

            SelfManager selfManager_f = _barObject.GetComponent<SelfManager>();
            selfManager_f.OwnGameObject = frameObject;
            // A top bar with line vertices is described by its line outline and TypeName. Any
            // other bar uses its mesh vertices and is named after its position, e.g. "Bottom", and
            // Vertices4 is left as the prefab had it.
            if (item._barPosition == BarPosition.Top && item.LineVertices != null)
            {
                selfManager_f.typeName = item.TypeName;
                selfManager_f.Vertices4World = item.LineVertices;
                selfManager_f.Vertices4 = item.LineVertices;
                selfManager_f.ptNumber = item.LineVertices.Length;
            }
            else
            {
                selfManager_f.typeName = item._barPosition + "";
                selfManager_f.Vertices4World = item.Vertices;
                selfManager_f.ptNumber = item.Vertices4World.Length;
            }
            _barObject.transform.SetParent(frameObject.transform);
            // The stored clone is what the Clean methods later destroy.
            item.AttachObject = _barObject;
        });
        //添加Glass
        frameA.InFrameVariableGlassList.ForEach(delegate (Glass item)
        {
            // Every glass clone here gets the same name, so names do not tell panes apart.
            GameObject _glassObject = (GameObject)Instantiate(_glassPrefab);
            _glassObject.name = "FrameAVariableGlass";
            MeshFilter mf_f = _glassObject.GetComponent<MeshFilter>();
            Mesh trimMesh_f = new Mesh();
            trimMesh_f.vertices = item.Vertices;
            trimMesh_f.triangles = item.Triangles;
            trimMesh_f.uv = item.UVS;
            trimMesh_f.normals = item.Normals;
            mf_f.mesh = trimMesh_f;
            MeshCollider mc_f = _glassObject.GetComponent<MeshCollider>();
            if (mc_f == null)
            {
                _glassObject.AddComponent<MeshCollider>();
            }
            // PosOffset3M is likewise a world position, kept when the clone is parented.
            _glassObject.transform.localPosition = item.PosOffset3M;

            SelfManager selfManager_f = _glassObject.GetComponent<SelfManager>();
            selfManager_f.typeName = item.TypeName;
            selfManager_f.Vertices4World = item.Vertices;
            selfManager_f.ptNumber = item.Vertices4World.Length; 
            selfManager_f.OwnGameObject = frameObject;
            _glassObject.transform.SetParent(frameObject.transform);

            item.AttachObject = _glassObject;
        });

        // The inner arc bar is drawn only when SecondArc is true and ArcBarIn exists; its outline
        // always comes from LineVertices, which must then be non-null because its Length is read.
        if(frameA.SecondArc == true)
        {
            //增加一个ArcBarIn
            if (frameA.ArcBarIn != null)
            {
                GameObject _barObject = (GameObject)Instantiate(_barPrefab);
                _barObject.name = frameA.ArcBarIn._barPosition + "ArcBarIn";

                MeshFilter mf_f = _barObject.GetComponent<MeshFilter>();
                Mesh trimMesh_f = new Mesh();
                trimMesh_f.vertices = frameA.ArcBarIn.Vertices;
                trimMesh_f.triangles = frameA.ArcBarIn.Triangles;
                trimMesh_f.uv = frameA.ArcBarIn.UVS;
                trimMesh_f.normals = frameA.ArcBarIn.Normals;
                mf_f.mesh = trimMesh_f;
                MeshCollider mc_f = _barObject.GetComponent<MeshCollider>();
                if (mc_f == null)
                {
                    _barObject.AddComponent<MeshCollider>();
                }

                // Like the glass, the arc bar is placed at its PosOffset3M before parenting, not
                // at a centre point.
                _barObject.transform.localPosition = frameA.ArcBarIn.PosOffset3M;

                SelfManager selfManager_f = _barObject.GetComponent<SelfManager>();
                selfManager_f.OwnGameObject = frameObject;
                selfManager_f.typeName = frameA.ArcBarIn.TypeName;
                selfManager_f.Vertices4World = frameA.ArcBarIn.LineVertices;
                selfManager_f.Vertices4 = frameA.ArcBarIn.LineVertices;
                selfManager_f.ptNumber = frameA.ArcBarIn.LineVertices.Length;
                _barObject.transform.SetParent(frameObject.transform);
                frameA.ArcBarIn.AttachObject = _barObject;
            }
        }                            
    }

    /// <summary>
    /// 清空FrameUC上的Bar
    /// </summary>
    /// <param name="paramterObj"></param>
    public void CleanFrameUCVariable(UIFrameUCParameter paramterObj)
    {
        // paramterObj itself must not be null; only its Frame is checked.
        if (paramterObj.Frame != null)
        {
            CleanFrameUCVariable(paramterObj.Frame);
        }
    }

    /// <summary>
    /// 清空FrameUC上的Bar
    /// </summary>
    /// <param name="frameUC"></param>
    public void CleanFrameUCVariable(FrameUC frameUC)
    {
        // All four corners uCorner0 to uCorner3 must be non-null. Each corner's horizontal,
        // vertical, bevel and arc bar is destroyed, and the field is nulled through ref so the
        // model no longer holds it.
        if (frameUC != null)
        {
            DeleteBar(ref frameUC.uCorner0.rectangleHBar);
            DeleteBar(ref frameUC.uCorner0.rectangleVBar);
            DeleteBar(ref frameUC.uCorner0.bevelEdgeBar);
            DeleteArcBar(ref frameUC.uCorner0.arcBar);

            DeleteBar(ref frameUC.uCorner1.rectangleHBar);
            DeleteBar(ref frameUC.uCorner1.rectangleVBar);
            DeleteBar(ref frameUC.uCorner1.bevelEdgeBar);
            DeleteArcBar(ref frameUC.uCorner1.arcBar);

            DeleteBar(ref frameUC.uCorner2.rectangleHBar);
            DeleteBar(ref frameUC.uCorner2.rectangleVBar);
            DeleteBar(ref frameUC.uCorner2.bevelEdgeBar);
            DeleteArcBar(ref frameUC.uCorner2.arcBar);

            DeleteBar(ref frameUC.uCorner3.rectangleHBar);
            DeleteBar(ref frameUC.uCorner3.rectangleVBar);
            DeleteBar(ref frameUC.uCorner3.bevelEdgeBar);
            DeleteArcBar(ref frameUC.uCorner3.arcBar);

        }
    }

    /// <summary>
    /// 删除Bar
    /// </summary>
    /// <param name="_target"></param>
    private void DeleteBar(ref Bar _target)
    {
        // The ref parameter lets this helper null the caller's field. A bar with no attached
        // object is still dropped from the model, and a null field is left alone. Unity's Destroy
        // takes effect at the end of the frame, not at once.
        if (_target != null)
        {
            if (_target.AttachObject != null)
            {
                Destroy(_target.AttachObject);
            }
            _target = null;
        }
    }

    /// <summary>
    /// 删除ArcBar
    /// </summary>
    /// <param name="_target"></param>
    private void DeleteArcBar(ref ArcBar _target)
    {
        // Same steps as DeleteBar, for the arc-bar field type.
        if (_target != null)
        {
            if (_target.AttachObject != null)
            {
                Destroy(_target.AttachObject);
            }
            _target = null;
        }
    }
    /// <summary>
    /// 给FrameUC添加显示
    /// </summary>
    /// <param name="paramterObj"></param>
    public void AddFrameUCVariable(UIFrameUCParameter paramterObj)
    {
        // A null Frame is handled by the overload, which returns at once.
        AddFrameUCVariable(paramterObj.Frame);
    }
    /// <summary>
    /// 给FrameUC添加显示
    /// </summary>
    /// <param name="frameUC"></param>
    public void AddFrameUCVariable(FrameUC frameUC)
    {
        if (frameUC == null)
            return;
        // The four corners are added in order, all under the frame's own object.
        GameObject frameObject = frameUC.AttachObject;
        AddFrameUC(frameObject, frameUC.uCorner0);
        AddFrameUC(frameObject, frameUC.uCorner1);
        AddFrameUC(frameObject, frameUC.uCorner2);
        AddFrameUC(frameObject, frameUC.uCorner3);
    }

    /// <summary>
    /// 清空Glass的孔洞
    /// </summary>
    /// <param name="paramterObj"></param>
    public void CleanGlassHoleVariable(UIGlassParameter paramterObj)
    {
        // paramterObj must not be null; a null Glass is skipped.
        if (paramterObj.Glass != null)
        {
            CleanGlassHoleVariable(paramterObj.Glass);
        }
    }

    public void CleanGlassHoleVariable(Glass glass)
    {
        if(glass != null)
        {
            // Every child of the glass object is destroyed, not only those named "GlassHole", and
            // glass.AttachObject must be non-null.
            for (int i = glass.AttachObject.transform.childCount - 1; i >= 0; i--)
            {
                if (glass.AttachObject.transform.GetChild(i) != null)
                {
                    Destroy(glass.AttachObject.transform.GetChild(i).gameObject);
                }
            }
        }
    }

    public void AddGlassHoleVariable(UIGlassParameter paramterObj)
    {
        AddGlassHoleVariable(paramterObj.Glass);
    }

    public void AddGlassHoleVariable(Glass glass)
    {
        if (glass == null)
            return;
        // A null hole list is skipped. Each hole is parented before it is positioned, so its
        // position is relative to the glass. A hole at (1.2, 0.8) on glass centred at (1.0, 0.5)
        // lands at local (0.2, 0.3, -0.001); the small negative z sets it just off the glass
        // surface.
        if (glass.CircleHoleList != null)
        {
            //圆形孔洞
            glass.CircleHoleList.ForEach(delegate (CircleHole item)
            {
                // The hole position and CenterPtM are subtracted below, so both are taken in the
                // same 2D coordinates.
                Vector2 pos2 = glass.GetHolePosM(item);

                GameObject _sectionObject = (GameObject)Instantiate(_glassHolePrefab);
                _sectionObject.name = "GlassHole";

                MeshFilter mf_f = _sectionObject.GetComponent<MeshFilter>();
                mf_f.mesh = glass.GetHoleMesh(item);
                _sectionObject.transform.SetParent(glass.AttachObject.transform);
                _sectionObject.transform.localPosition = new Vector3((pos2 - glass.CenterPtM).x, (pos2 - glass.CenterPtM).y, -0.001f);

                item.AttachObject = _sectionObject;
            });
        }
        // Rectangular holes go through the same mesh, parenting and offset steps as circular ones.
        if (glass.RectHoleList != null)
        {
            //矩形孔洞
            glass.RectHoleList.ForEach(delegate (RectangleHole item)
            {
                Vector2 pos2 = glass.GetHolePosM(item);

                GameObject _sectionObject = (GameObject)Instantiate(_glassHolePrefab);
                _sectionObject.name = "GlassHole";

                MeshFilter mf_f = _sectionObject.GetComponent<MeshFilter>();
                mf_f.mesh = glass.GetHoleMesh(item);
                _sectionObject.transform.SetParent(glass.AttachObject.transform);
                _sectionObject.transform.localPosition = new Vector3((pos2 - glass.CenterPtM).x, (pos2 - glass.CenterPtM).y, -0.001f);

                item.AttachObject = _sectionObject;
            });
        }
    }

    public void CleanFrameTFVariable(UIFrameTFParameter paramterObj)
    {
        if (paramterObj.Frame != null)
        {
            CleanFrameTFVariable(paramterObj.Frame);
        }
    }

    /// <summary>
    /// 清空FrameTF的单元格相关Bar
    /// </summary>
    /// <param name="frameTF"></param>
    public void CleanFrameTFVariable(FrameTF frameTF)
    {
        if (frameTF != null)
        {
            // Destroying the clones and then clearing the lists empties the model too, so
            // AddFrameTFVariable draws nothing until DivideBarList and DivideGlassList are filled
            // again.
            frameTF.DivideBarList.ForEach(delegate (Bar item)
            {
                Destroy(item.AttachObject);
            });
            frameTF.DivideBarList.Clear();
           
            //清空Glass
            frameTF.DivideGlassList.ForEach(delegate (Glass item)
            {
                Destroy(item.AttachObject);
            });
            frameTF.DivideGlassList.Clear();
        }
    }

    public void AddFrameTFVariable(UIFrameTFParameter paramterObj)
    {
        if (paramterObj.Frame != null)
        {
            AddFrameTFVariable(paramterObj.Frame);
        }
    }
    /// <summary>
    /// 给FrameTF添加显示
    /// </summary>
    /// <param name="frameTF"></param>
    public void AddFrameTFVariable(FrameTF frameTF)
    {
        // frameTF.AttachObject must be set, because the divided bars and glass are parented under
        // it.
        if (frameTF == null)
            return;
        //给FrameTF添加Bar
        GameObject frameObject = frameTF.AttachObject;
        // Same mesh, collider, SelfManager and world-position steps as the FrameA bars; every
        // clone is named "DivideBar".
        frameTF.DivideBarList.ForEach(delegate (Bar item)
        {
            GameObject DivideBarObject = (GameObject)Instantiate(_barPrefab);
            DivideBarObject.name = "DivideBar";

            MeshFilter mf_f = DivideBarObject.GetComponent<MeshFilter>();
            Mesh trimMesh_f = new Mesh();
            trimMesh_f.vertices = item.Vertices;
            trimMesh_f.triangles = item.Triangles;
            trimMesh_f.uv = item.UVS;
            trimMesh_f.normals = item.Normals;
            mf_f.mesh = trimMesh_f;
            MeshCollider mc_f = DivideBarObject.GetComponent<MeshCollider>();
            if (mc_f == null)
            {
                DivideBarObject.AddComponent<MeshCollider>();
            }

            DivideBarObject.transform.localPosition = item.CenterPtM3;

            SelfManager selfManager_f = DivideBarObject.GetComponent<SelfManager>();
            selfManager_f.OwnGameObject = frameObject;
            if (item._barPosition == BarPosition.Top && item.LineVertices != null)
            {
                selfManager_f.typeName = item.TypeName;
                selfManager_f.Vertices4World = item.LineVertices;
                selfManager_f.Vertices4 = item.LineVertices;
                selfManager_f.ptNumber = item.LineVertices.Length;
            }
            else
            {
                selfManager_f.typeName = item._barPosition + "";
                selfManager_f.Vertices4World = item.Vertices;
                selfManager_f.ptNumber = item.Vertices4World.Length;
            }
            DivideBarObject.transform.SetParent(frameObject.transform);

            item.AttachObject = DivideBarObject;
        });
        //添加Glass
        frameTF.DivideGlassList.ForEach(delegate (Glass item)
        {
            // Divided glass follows the FrameA glass steps; every clone is named "DivideGlass".
            GameObject DivideGlassObject = (GameObject)Instantiate(_glassPrefab);
            DivideGlassObject.name = "DivideGlass";
            MeshFilter mf_f = DivideGlassObject.GetComponent<MeshFilter>();
            Mesh trimMesh_f = new Mesh();
            trimMesh_f.vertices = item.Vertices;
            trimMesh_f.triangles = item.Triangles;
            trimMesh_f.uv = item.UVS;
            trimMesh_f.normals = item.Normals;
            mf_f.mesh = trimMesh_f;
            MeshCollider mc_f = DivideGlassObject.GetComponent<MeshCollider>();
            if (mc_f == null)
            {
                DivideGlassObject.AddComponent<MeshCollider>();
            }
            DivideGlassObject.transform.localPosition = item.PosOffset3M;

            SelfManager selfManager_f = DivideGlassObject.GetComponent<SelfManager>();
            selfManager_f.typeName = item.TypeName;
            selfManager_f.Vertices4World = item.Vertices;
            selfManager_f.ptNumber = item.Vertices4World.Length;
            selfManager_f.OwnGameObject = frameObject;
            DivideGlassObject.transform.SetParent(frameObject.transform);

            item.AttachObject = DivideGlassObject;
        });
    }

    /// <summary>
    /// 清理双层防护的列表
    /// </summary>
    /// <param name="_securityFrame"></param>
    public void CleanSecurityFrameVariable(SecurityFrame _securityFrame)
    {
        // Nothing is removed when the frame or its attached object is missing; otherwise each
        // security bar's object is destroyed and the list is emptied.
        if (_securityFrame == null)
        {
            return;
        }
        if (_securityFrame.AttachObject == null)
        {
            return;
        }
        _securityFrame.SecurityBarList.ForEach(item =>
        {
            Destroy(item.AttachObject);
        });

        _securityFrame.SecurityBarList.Clear();
    }
    /// <summary>
    /// 给二次防护添加Bar
    /// </summary>
    /// <param name="_securityFrame"></param>
    public void AddSecurityFrameBarVariable(SecurityFrame _securityFrame)
    {
        // _securityFrame must be non-null. Bars are parented under SecurityListGameObject, while
        // each SelfManager's OwnGameObject points at the frame's AttachObject.
        GameObject securityBarObject = _securityFrame.SecurityListGameObject;

        // add bar to frame
        _securityFrame.SecurityBarList.ForEach(SecBar =>
        {
            GameObject _barObject = (GameObject)Instantiate(_barPrefab);
            // GetGuidHashCode adds a suffix to each bar name, so clones are not all named the
            // same.
            _barObject.name = "SecBar-" + GetGuidHashCode();
            // sec Bar mesh
            MeshFilter mf = _barObject.GetComponent<MeshFilter>();
            Mesh trimMesh_f = new Mesh();
            trimMesh_f.vertices = SecBar.Vertices;
            trimMesh_f.triangles = SecBar.Triangles;
            trimMesh_f.uv = SecBar.UVS;
            trimMesh_f.normals = SecBar.Normals;
            mf.mesh = trimMesh_f;

            // add mesh collider
            MeshCollider mc = _barObject.GetComponent<MeshCollider>();
            if (mc == null)
            {
                _barObject.AddComponent<MeshCollider>();
            }
            // This overwrites the first Vertices.Length entries of _vertices4World in place; the
            // array must already be at least that long.
            for (int i = 0; i < SecBar.Vertices.Length; i++)
            {
                SecBar._vertices4World[i] = SecBar.Vertices[i];
            }
            // The position is set before parenting, so PosOffset3M is kept as a world position.
            _barObject.transform.localPosition = SecBar.PosOffset3M;

            SelfManager selfMgr = _barObject.GetComponent<SelfManager>();
            selfMgr.Vertices4World = SecBar._vertices4World;
            selfMgr.Vertices4 = SecBar.Vertices4;
            selfMgr.ptNumber = SecBar.Vertices4World.Length;
            selfMgr.OwnGameObject = _securityFrame.AttachObject;

            _barObject.transform.SetParent(securityBarObject.transform);
            SecBar.AttachObject = _barObject;
        });
    }
}
