/*
 * Rebuilds the Unity scene objects for a design's sashes, fold leaves and the in-frame variable
 * bars and glass of FrameCAS and FrameA frames, using their computed geometry. Each build step
 * instantiates a prefab and copies the model's vertices, triangles, UVs and normals into a new
 * Mesh. It then adds a MeshCollider when one is missing, fills the prefab's SelfManager with
 * outline points and an owning object, parents the instance, and stores it back in the model's
 * AttachObject. The Clean methods destroy those AttachObjects and empty the model lists, while the
 * Add methods build only what the lists hold when they are called. UpdateStactReleation and
 * UpdateBarInfoLabel work on VirtualCCHelper's static maps, which map ids and GameObjects to
 * models.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 设计画布，用来存放产品
/// </summary>
internal partial class DesignCanvas : MonoBehaviour
{
    /// <summary>
    /// 纱扇更新
    /// </summary>
    /// <param name="_baseSash"></param>
    /// <param name="uiBaseSashParaDetile"></param>
    void UpdateScreenSash(BaseSash _baseSash, UIBaseSashParaDetile uiBaseSashParaDetile)
    {
        // Clears the sash's old leaf objects before rebuilding. Unity defers Destroy to the end of
        // the frame, so the old children still exist and still count in childCount for the rest of
        // this call; walking down from the last index keeps each index valid either way.
        for (int i = _baseSash.AttachObject.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(_baseSash.AttachObject.transform.GetChild(i).gameObject);
        }
        // Recomputes the leaf geometry first, because every mesh, offset and point array read
        // below comes from the model after this call; moving it later would build from the old
        // data.
        _baseSash.ReCalSash();

        // A BaseSash that is not a ScreenSash gives null here, and the method then only clears the
        // old children and recalculates, creating no new objects.
        var scSashElement = _baseSash as ScreenSash;
        GameObject ScreenSashObject = _baseSash.AttachObject;

        if (scSashElement != null)
        {
            for (int i = 0; i < scSashElement._sashElementList.Count; i++)
            {
                var _sashElement = scSashElement._sashElementList[i];
                // The cast throws InvalidCastException if an element's leaf is not a SashLeaf.
                var _sashLeaf = (SashLeaf)_sashElement._sashLeaf;

                GameObject targetObject = Instantiate(_ScreenSashLeafPrefab) as GameObject;
                // A null instance ends the whole method, not just this element, so leaves after
                // this index are not built while those before it stay in place.
                if (targetObject == null)
                {
                    Debug.LogError("targetObject is null");
                    return;
                }
                // Parenting to the sash happens before the local position is set further down, so
                // PosOffset3M is taken relative to the sash object.
                targetObject.transform.SetParent(ScreenSashObject.transform);

                MeshFilter mf = targetObject.GetComponent<MeshFilter>();
                // Each leaf gets its own new Mesh built from the model's arrays; vertices are
                // assigned before triangles because Unity checks triangle indices against the
                // current vertex count.
                Mesh m = new Mesh();
                m.vertices = _sashLeaf.Vertices;
                m.triangles = _sashLeaf.Triangles;
                m.uv = _sashLeaf.UVS;
                m.normals = _sashLeaf.Normals;
                mf.mesh = m;

                MeshCollider mc = targetObject.GetComponent<MeshCollider>();
                // The collider is added only when the prefab lacks one, so a prefab that already
                // carries a MeshCollider keeps it unchanged.
                if (mc == null)
                {
                    targetObject.AddComponent<MeshCollider>();
                }

                // Copies the local vertices into the existing _vertices4World array in place, so
                // later readers of that array object see them; the array needs at least as many
                // slots as Vertices or indexing throws. Example: four vertices fill slots 0 to 3.
                for (int k = 0; k < _sashLeaf.Vertices.Length; k++)
                {
                    _sashLeaf._vertices4World[k] = _sashLeaf.Vertices[k];
                }

                //添加框体
                GameObject frameObject = new GameObject();
                // A plain container named LeafFrame holds this leaf's frame bars; SetParent
                // appends it after the prefab's own children, so it is the last child of
                // targetObject.
                frameObject.transform.SetParent(targetObject.transform);
                frameObject.name = "LeafFrame";
                _sashLeaf._frame.AttachObject = frameObject;
                // A null bar list leaves the container empty; otherwise each bar gets a bar-prefab
                // instance named after its position.
                if (_sashLeaf._frame.FrameBarList != null)
                {
                    _sashLeaf._frame.FrameBarList.ForEach(x =>
                    {
                        GameObject targetObject1 = Instantiate(_barPrefab) as GameObject;
                        targetObject1.name = x._barPosition.ToString();

                        MeshFilter mf1 = targetObject1.GetComponent<MeshFilter>();
                        Mesh m1 = new Mesh();
                        m1.vertices = x.Vertices;
                        m1.triangles = x.Triangles;
                        m1.uv = x.UVS;
                        m1.normals = x.Normals;
                        mf1.mesh = m1;

                        MeshCollider mc1 = targetObject1.GetComponent<MeshCollider>();
                        if (mc1 == null)
                        {
                            targetObject1.AddComponent<MeshCollider>();
                        }
                        for (int k = 0; k < x.Vertices.Length; k++)
                        {
                            x._vertices4World[k] = x.Vertices[k];
                        }

                        // The bar has no parent yet, so this position is in world space; SetParent
                        // below keeps the world position by default, and the later move of
                        // frameObject carries the bar along.
                        targetObject1.transform.localPosition = x.PosOffset3M;
                        SelfManager sm1 = targetObject1.GetComponent<SelfManager>();
                        sm1.typeName = x._barPosition.ToString();
                        sm1.Vertices4World = x._vertices4World;
                        sm1.Vertices4 = x.Vertices4;
                        sm1.ptNumber = x.Vertices4World.Length;
                        sm1.OwnGameObject = ScreenSashObject;//子挂在最顶端持久对象节点

                        targetObject1.transform.SetParent(frameObject.transform);
                        // Stores the instance on the bar model so later calls can reach and
                        // destroy it.
                        x.AttachObject = targetObject1;

                    });
                }

                targetObject.transform.localPosition = _sashLeaf.PosOffset3M;
                // Moves the frame container in world space to P1M3; the bars already under it move
                // too and keep their offsets from the container.
                frameObject.transform.position = _sashLeaf.P1M3;

                // The leaf object registers its outline, point count and the sash object as owner;
                // this relies on the prefab carrying a SelfManager component.
                SelfManager sm = targetObject.GetComponent<SelfManager>();
                sm.Vertices4World = _sashLeaf._vertices4World;
                sm.Vertices4 = _sashLeaf.Vertices4;
                sm.ptNumber = _sashLeaf.Vertices4World.Length;
                sm.OwnGameObject = ScreenSashObject;

                //左右开扇标志箭头
                if (targetObject.transform.childCount > 0)
                {

                    // Because LeafFrame was appended last, index 0 is the prefab's first child
                    // when the prefab has children; otherwise it is LeafFrame itself.
                    GameObject openWayOb = targetObject.transform.GetChild(0).gameObject;
                    openWayOb.transform.position = new Vector3(0, 0, -0.001f);
                    MeshFilter mfOpenWay = openWayOb.GetComponent<MeshFilter>();
                    mfOpenWay.mesh = _sashLeaf.GetArrowMesh();

                    // Reading .material gives this renderer its own material instance, so setting
                    // the texture does not change other objects that share the prefab's material.
                    var materialArr = openWayOb.GetComponent<MeshRenderer>().material;
                    Texture2D texture = null;
                    // Each open way maps to one arrow texture loaded from Resources, for example
                    // LeftRigthPush loads the leftright texture; any other value leaves texture
                    // null and the material keeps its current texture.
                    if (_sashLeaf.LeafOpenWay == LeafOpenWay.LeftPush)
                        texture = Resources.Load("Textures/Arrow/left") as Texture2D;
                    else if (_sashLeaf.LeafOpenWay == LeafOpenWay.RigthPush)
                        texture = Resources.Load("Textures/Arrow/right") as Texture2D;
                    else if (_sashLeaf.LeafOpenWay == LeafOpenWay.LeftRigthPush)
                        texture = Resources.Load("Textures/Arrow/leftright") as Texture2D;
                    else if (_sashLeaf.LeafOpenWay == LeafOpenWay.UpPush)
                        texture = Resources.Load("Textures/Arrow/up") as Texture2D;
                    else if (_sashLeaf.LeafOpenWay == LeafOpenWay.DownPush)
                        texture = Resources.Load("Textures/Arrow/down") as Texture2D;
                    else if (_sashLeaf.LeafOpenWay == LeafOpenWay.UpDownPush)
                        texture = Resources.Load("Textures/Arrow/updown") as Texture2D;

                    if (texture != null)
                    {
                        materialArr.SetTexture("_MainTex", texture);
                    }
                }

                // Links the leaf model to its new object after all setup on it is done.
                _sashLeaf.AttachObject = targetObject;

                // Adds PathWay to z on top of the PosOffset3M set earlier; it must come after that
                // assignment, which would otherwise overwrite it. Example: an offset z of 0.02
                // plus PathWay 0.01 ends at local z 0.03.
                targetObject.transform.localPosition += new Vector3(0, 0, _sashLeaf.PathWay);


            }
        }
    }

    /// <summary>
    /// 更新折叠扇方框
    /// </summary>
    /// <param name="uiFoldLeafParameter"></param>
    public void UpdateFoldLeaf(UIFoldLeafParameter uiFoldLeafParameter)
    {
        // Only the FoldLeaf carried by the parameter is rebuilt; a null leaf returns before
        // anything is destroyed.
        FoldLeaf _foldLeaf = uiFoldLeafParameter.FoldLeaf;
        if (_foldLeaf == null)
        {
            return;
        }

        // Same clear-then-recalculate order as the screen sash: old children are destroyed, then
        // ReCalFoldLeaf refreshes the geometry that the loop below reads.
        for (int i = _foldLeaf.AttachObject.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(_foldLeaf.AttachObject.transform.GetChild(i).gameObject);
        }

        _foldLeaf.ReCalFoldLeaf();

        //绘制左右滑动方框
        var fldSashElement = _foldLeaf as FoldLeaf;
        GameObject FoldLeafObject = _foldLeaf.AttachObject;

        if (fldSashElement != null)
        {
            for (int i = 0; i < fldSashElement._leafElementList.Count; i++)
            {
                var _sashLeaf = fldSashElement._leafElementList[i];

                // Each leaf element is built from the glass-leaf prefab and linked to its model
                // right away.
                GameObject targetObject = Instantiate(_glassLeafPrefab) as GameObject;
                targetObject.transform.SetParent(FoldLeafObject.transform);
                _sashLeaf.AttachObject = targetObject;

                MeshFilter mf = targetObject.GetComponent<MeshFilter>();
                Mesh m = new Mesh();
                m.vertices = _sashLeaf.Vertices;
                m.triangles = _sashLeaf.Triangles;
                m.uv = _sashLeaf.UVS;
                m.normals = _sashLeaf.Normals;
                mf.mesh = m;

                MeshCollider mc = targetObject.GetComponent<MeshCollider>();
                if (mc == null)
                {
                    targetObject.AddComponent<MeshCollider>();
                }

                for (int k = 0; k < _sashLeaf.Vertices.Length; k++)
                {
                    // The element's _vertices4World must have at least Vertices.Length slots.
                    _sashLeaf._vertices4World[k] = _sashLeaf.Vertices[k];
                }

                //添加框体
                GameObject frameObject = new GameObject();

                frameObject.transform.SetParent(targetObject.transform);
                frameObject.name = "LeafFrame";
                _sashLeaf._frame.AttachObject = frameObject;
                if (_sashLeaf._frame.FrameBarList != null)
                {
                    _sashLeaf._frame.FrameBarList.ForEach(x =>
                    {
                        GameObject targetObject1 = Instantiate(_barPrefab) as GameObject;
                        targetObject1.name = x._barPosition.ToString();

                        MeshFilter mf1 = targetObject1.GetComponent<MeshFilter>();
                        Mesh m1 = new Mesh();
                        m1.vertices = x.Vertices;
                        m1.triangles = x.Triangles;
                        m1.uv = x.UVS;
                        m1.normals = x.Normals;
                        mf1.mesh = m1;

                        MeshCollider mc1 = targetObject1.GetComponent<MeshCollider>();
                        if (mc1 == null)
                        {
                            targetObject1.AddComponent<MeshCollider>();
                        }
                        for (int k = 0; k < x.Vertices.Length; k++)
                        {
                            x._vertices4World[k] = x.Vertices[k];
                        }

                        // Same placement as for screen sash bars: the bar's world position is
                        // PosOffset3M when it is parented, and moving frameObject afterwards moves
                        // it too.
                        targetObject1.transform.localPosition = x.PosOffset3M;
                        SelfManager sm1 = targetObject1.GetComponent<SelfManager>();
                        sm1.typeName = x._barPosition.ToString();
                        sm1.Vertices4World = x._vertices4World;
                        sm1.Vertices4 = x.Vertices4;
                        sm1.ptNumber = x.Vertices4World.Length;
                        sm1.OwnGameObject = FoldLeafObject;//子挂在最顶端持久对象节点

                        targetObject1.transform.SetParent(frameObject.transform);
                        x.AttachObject = targetObject1;
                    });
                }

                targetObject.transform.localPosition = _sashLeaf.PosOffset3M;
                // Moves the LeafFrame container in world space to the leaf's P1M3, taking its bars
                // with it.
                frameObject.transform.position = _sashLeaf.P1M3;

                SelfManager sm = targetObject.GetComponent<SelfManager>();
                sm.Vertices4World = _sashLeaf._vertices4World;
                sm.Vertices4 = _sashLeaf.Vertices4;
                sm.ptNumber = _sashLeaf.Vertices4World.Length;
                sm.OwnGameObject = FoldLeafObject;

                //左右开扇标志箭头
                for (int j = 0; j < targetObject.transform.childCount; j++)
                {
                    string obName = targetObject.transform.GetChild(j).gameObject.name;
                    if (obName == "OpenWay")
                    {
                        GameObject openWayOb = targetObject.transform.GetChild(j).gameObject;
                        // The x is kept, and the new z comes from GetZValue keyed by the object's
                        // name.
                        openWayOb.transform.localPosition = new Vector3(openWayOb.transform.localPosition.x, openWayOb.transform.localPosition.y, VirtualCCHelper.GetZValue(openWayOb.name));
                        MeshFilter mfOpenWay = openWayOb.GetComponent<MeshFilter>();
                        // The open-way mesh receives only vertices and triangles, with no UVs or
                        // normals.
                        Mesh mOpenWay = new Mesh();
                        mOpenWay.vertices = _sashLeaf.OpenWayFrameVertices;
                        mOpenWay.triangles = _sashLeaf.OpenWayTriangles;
                        mfOpenWay.mesh = mOpenWay;
                        SelfManager smOpenWay = openWayOb.GetComponent<SelfManager>();
                        smOpenWay.Vertices4World = _sashLeaf.OpenWayVertices4World;
                        smOpenWay.Vertices4 = _sashLeaf.OpenWayVertices4;
                        smOpenWay.ptNumber = _sashLeaf.OpenWayPtLength;
                        // FullLine is 0 when the open way's enum value is below 6 and 1 otherwise;
                        // for example a value of 2 gives 0 and 7 gives 1.
                        smOpenWay.FullLine = (int)_sashLeaf.LeafOpenWay < 6 ? 0 : 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 建立ID号
    /// 更新ID号对应的脚本指针
    /// 更新脚本对应的物体指针
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_obj"></param>
    /// <param name="_ccBase"></param>
    void UpdateStactReleation(int _id, GameObject _obj, CCBase _ccBase)
    {
        // Returns before touching either map, so each call updates both maps or neither.
        if (_obj == null || _ccBase == null)
        {
            return;
        }

        // Upsert keyed by id: a known id has its model replaced and a new id is added; the id
        // value itself is not checked.
        if (VirtualCCHelper.ReleationMap.ContainsKey(_id))
        {
            VirtualCCHelper.ReleationMap[_id] = _ccBase;
        }
        else
        {
            VirtualCCHelper.ReleationMap.Add(_id, _ccBase);
        }

        // Same upsert keyed by the GameObject, so each object maps to the latest model passed for
        // it.
        if (VirtualCCHelper.ObjectScript.ContainsKey(_obj))
        {
            VirtualCCHelper.ObjectScript[_obj] = _ccBase;
        }
        else
        {
            VirtualCCHelper.ObjectScript.Add(_obj, _ccBase);
        }
    }

    /// <summary>
    /// 重新计算所有窗框及窗框上Bar的信息显示
    /// </summary>
    public void UpdateBarInfoLabel()
    {
        // Visits every registered object; entries whose model is not a Frame or a subclass of it
        // are skipped by the as cast.
        foreach (var item in VirtualCCHelper.ObjectScript)
        {
            Frame baseFrame = item.Value as Frame;
            if (baseFrame != null)
            {
                // CreateBarInfo runs before UpdateInfo for each frame, and a Frame registered
                // under several GameObjects is processed once per entry.
                CreateBarInfo(baseFrame);
                baseFrame.UpdateInfo();
            }
        }
    }

    /// <summary>
    /// 清空FrameCAS在窗框内内的中置变量
    /// </summary>
    /// <param name="paramterObj"></param>
    public void CleanFrameCASVariable(UIFrameCASParameter paramterObj)
    {
        // A missing FrameCAS does nothing.
        if (paramterObj.FrameCAS != null)
        {
            // Objects are destroyed while the lists still hold their models; clearing first would
            // lose the references and leave the objects in the scene.
            paramterObj.FrameCAS.InFrameVariableBarList.ForEach(x =>
            {
                Destroy(x.AttachObject);
            });
            paramterObj.FrameCAS.InFrameVariableGlassList.ForEach(x =>
            {
                Destroy(x.AttachObject);
            });
            // After this clear, AddFrameCASVariable creates nothing until the lists are filled
            // again.
            paramterObj.FrameCAS.InFrameVariableBarList.Clear();
            paramterObj.FrameCAS.InFrameVariableGlassList.Clear();
        }
    }

    /// <summary>
    /// 清空FrameCAS在窗框内内的中置变量
    /// </summary>
    public void CleanFrameCASVariable(FrameCAS frameCAS)
    {
        // Same steps as the parameter overload, taking the FrameCAS directly.
        if (frameCAS != null)
        {
            frameCAS.InFrameVariableBarList.ForEach(x =>
            {
                Destroy(x.AttachObject);
            });
            frameCAS.InFrameVariableGlassList.ForEach(x =>
            {
                Destroy(x.AttachObject);
            });
            frameCAS.InFrameVariableBarList.Clear();
            frameCAS.InFrameVariableGlassList.Clear();
        }
    }

    /// <summary>
    /// 增加FrameCAS在窗框内内的中置变量
    /// </summary>
    /// <param name="paramterObj"></param>
    public void AddFrameCASVariable(UIFrameCASParameter paramterObj)
    {
        // Returns on a null FrameCAS; otherwise every new object is parented under
        // frameCAS.AttachObject, which must already exist.
        FrameCAS frameCAS = paramterObj.FrameCAS;
        if (frameCAS == null)
        {
            return;
        }

        GameObject frameObject = frameCAS.AttachObject;

        // Every bar gets a new instance named VariableBar_ plus its position, for example
        // VariableBar_Top; two calls without a clean in between leave two objects per bar, with
        // AttachObject pointing at the second.
        frameCAS.InFrameVariableBarList.ForEach(x =>
        {
            GameObject targetObject1 = Instantiate(_barPrefab) as GameObject;
            targetObject1.name = "VariableBar_" + x._barPosition.ToString();

            MeshFilter mf1 = targetObject1.GetComponent<MeshFilter>();
            Mesh m1 = new Mesh();
            m1.vertices = x.Vertices;
            m1.triangles = x.Triangles;
            m1.uv = x.UVS;
            m1.normals = x.Normals;
            mf1.mesh = m1;

            MeshCollider mc1 = targetObject1.GetComponent<MeshCollider>();
            if (mc1 == null)
            {
                targetObject1.AddComponent<MeshCollider>();
            }

            // Bars are placed by CenterPtM3 while glass below uses PosOffset3M; since the object
            // has no parent here and SetParent keeps the world position, this acts as a world
            // position.
            targetObject1.transform.localPosition = x.CenterPtM3;

            SelfManager sm1 = targetObject1.GetComponent<SelfManager>();
            sm1.OwnGameObject = frameObject;

            // A Top bar that has line points registers its TypeName and LineVertices; every other
            // bar, including a Top bar without line points, registers its position name and mesh
            // vertices.
            if (x._barPosition == BarPosition.Top && x.LineVertices != null)
            {
                sm1.typeName = x.TypeName;
                sm1.Vertices4World = x.LineVertices;
                sm1.ptNumber = x.LineVertices.Length;
            }
            else
            {
                sm1.typeName = x._barPosition.ToString();
                sm1.Vertices4World = x.Vertices;
                sm1.ptNumber = x.Vertices.Length;
            }

            targetObject1.transform.SetParent(frameObject.transform);
            x.AttachObject = targetObject1;
        });

        // Glass panes follow the same build, named FrameCASVariableGlass and registered with their
        // mesh vertices.
        frameCAS.InFrameVariableGlassList.ForEach(x =>
        {
            GameObject targetObject1 = Instantiate(_glassPrefab) as GameObject;
            targetObject1.name = "FrameCASVariableGlass";

            MeshFilter mf1 = targetObject1.GetComponent<MeshFilter>();
            Mesh m1 = new Mesh();
            m1.vertices = x.Vertices;
            m1.triangles = x.Triangles;
            m1.uv = x.UVS;
            m1.normals = x.Normals;
            mf1.mesh = m1;

            MeshCollider mc1 = targetObject1.GetComponent<MeshCollider>();
            if (mc1 == null)
            {
                targetObject1.AddComponent<MeshCollider>();
            }

            targetObject1.transform.localPosition = x.PosOffset3M;

            SelfManager sm1 = targetObject1.GetComponent<SelfManager>();
            sm1.typeName = x.TypeName;
            sm1.Vertices4World = x.Vertices;
            sm1.ptNumber = x.Vertices.Length;
            sm1.OwnGameObject = frameObject;

            targetObject1.transform.SetParent(frameObject.transform);
            x.AttachObject = targetObject1;
        });
    }

    /// <summary>
    /// 增加FrameCAS在窗框内内的中置变量
    /// </summary>
    public void AddFrameCASVariable(FrameCAS frameCAS)
    {
        // Builds the same bar and glass objects as the UIFrameCASParameter overload for a FrameCAS
        // passed directly.
        FrameCAS frmCASTemp = frameCAS;
        if (frmCASTemp == null)
        {
            return;
        }

        GameObject frameObject = frmCASTemp.AttachObject;

        frmCASTemp.InFrameVariableBarList.ForEach(x =>
        {
            GameObject targetObject1 = Instantiate(_barPrefab) as GameObject;
            targetObject1.name = "VariableBar_" + x._barPosition.ToString();

            MeshFilter mf1 = targetObject1.GetComponent<MeshFilter>();
            Mesh m1 = new Mesh();
            m1.vertices = x.Vertices;
            m1.triangles = x.Triangles;
            m1.uv = x.UVS;
            m1.normals = x.Normals;
            mf1.mesh = m1;

            MeshCollider mc1 = targetObject1.GetComponent<MeshCollider>();
            if (mc1 == null)
            {
                targetObject1.AddComponent<MeshCollider>();
            }

            targetObject1.transform.localPosition = x.CenterPtM3;

            SelfManager sm1 = targetObject1.GetComponent<SelfManager>();
            sm1.OwnGameObject = frameObject;

            if (x._barPosition == BarPosition.Top && x.LineVertices != null)
            {
                sm1.typeName = x.TypeName;
                sm1.Vertices4World = x.LineVertices;
                // Unlike the parameter overload, this Top-bar branch also fills Vertices4.
                sm1.Vertices4 = x.LineVertices;
                sm1.ptNumber = x.LineVertices.Length;
            }
            else
            {
                sm1.typeName = x._barPosition.ToString();
                sm1.Vertices4World = x.Vertices;
                // The point count comes from the model's Vertices4World, not from the Vertices
                // array assigned just above.
                sm1.ptNumber = x.Vertices4World.Length;
            }

            targetObject1.transform.SetParent(frameObject.transform);
            x.AttachObject = targetObject1;
        });

        frmCASTemp.InFrameVariableGlassList.ForEach(x =>
        {
            GameObject targetObject1 = Instantiate(_glassPrefab) as GameObject;
            targetObject1.name = "FrameCASVariableGlass";

            MeshFilter mf1 = targetObject1.GetComponent<MeshFilter>();
            Mesh m1 = new Mesh();
            m1.vertices = x.Vertices;
            m1.triangles = x.Triangles;
            m1.uv = x.UVS;
            m1.normals = x.Normals;
            mf1.mesh = m1;

            MeshCollider mc1 = targetObject1.GetComponent<MeshCollider>();
            if (mc1 == null)
            {
                targetObject1.AddComponent<MeshCollider>();
            }

            targetObject1.transform.localPosition = x.PosOffset3M;

            SelfManager sm1 = targetObject1.GetComponent<SelfManager>();
            sm1.typeName = x.TypeName;
            sm1.Vertices4World = x.Vertices;
            sm1.ptNumber = x.Vertices4World.Length;
            sm1.OwnGameObject = frameObject;

            targetObject1.transform.SetParent(frameObject.transform);
            x.AttachObject = targetObject1;
        });
    }

    /// <summary>
    /// 清空框内其他对象，重新增加
    /// </summary>
    /// <param name="paramterObj"></param>
    public void CleanFrameAVariable(UIFrameAParameter paramterObj)
    {
        // A FrameA may also hold an inner arc bar: its object is destroyed when present, and the
        // reference is set to null in either case.
        if (paramterObj.Frame != null)
        {
            paramterObj.Frame.InFrameVariableBarList.ForEach(x =>
            {
                Destroy(x.AttachObject);
            });
            paramterObj.Frame.InFrameVariableGlassList.ForEach(x =>
            {
                Destroy(x.AttachObject);
            });
            paramterObj.Frame.InFrameVariableBarList.Clear();
            paramterObj.Frame.InFrameVariableGlassList.Clear();

            if (paramterObj.Frame.ArcBarIn != null)
            {
                if (paramterObj.Frame.ArcBarIn.AttachObject != null)
                {
                    Destroy(paramterObj.Frame.ArcBarIn.AttachObject);
                }
                // Once ArcBarIn is null, AddFrameAVariable skips its arc branch until a new
                // ArcBarIn is assigned.
                paramterObj.Frame.ArcBarIn = null;
            }
        }
    }

    /// <summary>
    /// 清空框内其他对象，重新增加
    /// </summary>
    /// <param name="frameA"></param>
    public void CleanFrameAVariable(FrameA frameA)
    {
        // Same steps as the parameter overload, with the FrameA passed directly.
        if (frameA != null)
        {
            frameA.InFrameVariableBarList.ForEach(x =>
            {
                Destroy(x.AttachObject);
            });
            frameA.InFrameVariableGlassList.ForEach(x =>
            {
                Destroy(x.AttachObject);
            });
            frameA.InFrameVariableBarList.Clear();
            frameA.InFrameVariableGlassList.Clear();

            if (frameA.ArcBarIn != null)
            {
                if (frameA.ArcBarIn.AttachObject != null)
                {
                    Destroy(frameA.ArcBarIn.AttachObject);
                }
                frameA.ArcBarIn = null;
            }
        }
    }

    /// <summary>
    /// 增加框内其他对象
    /// </summary>
    /// <param name="paramterObj"></param>
    public void AddFrameAVariable(UIFrameAParameter paramterObj)
    {
        // Builds the same bar and glass objects as AddFrameCASVariable, but for a FrameA, and then
        // the optional inner arc bar.
        FrameA frameA = paramterObj.Frame;
        if (frameA == null)
        {
            return;
        }

        GameObject frameObject = frameA.AttachObject;

        frameA.InFrameVariableBarList.ForEach(x =>
        {
            GameObject targetObject1 = Instantiate(_barPrefab) as GameObject;
            targetObject1.name = "VariableBar_" + x._barPosition.ToString();

            MeshFilter mf1 = targetObject1.GetComponent<MeshFilter>();
            Mesh m1 = new Mesh();
            m1.vertices = x.Vertices;
            m1.triangles = x.Triangles;
            m1.uv = x.UVS;
            m1.normals = x.Normals;
            mf1.mesh = m1;

            MeshCollider mc1 = targetObject1.GetComponent<MeshCollider>();
            if (mc1 == null)
            {
                targetObject1.AddComponent<MeshCollider>();
            }

            targetObject1.transform.localPosition = x.CenterPtM3;

            SelfManager sm1 = targetObject1.GetComponent<SelfManager>();
            sm1.OwnGameObject = frameObject;
            if (x._barPosition == BarPosition.Top && x.LineVertices != null)
            {
                sm1.typeName = x.TypeName;
                sm1.Vertices4World = x.LineVertices;
                sm1.ptNumber = x.LineVertices.Length;
            }
            else
            {
                sm1.typeName = x._barPosition.ToString();
                sm1.Vertices4World = x.Vertices;
                sm1.ptNumber = x.Vertices.Length;
            }

            targetObject1.transform.SetParent(frameObject.transform);
            x.AttachObject = targetObject1;
        });

        frameA.InFrameVariableGlassList.ForEach(x =>
        {
            GameObject targetObject1 = Instantiate(_glassPrefab) as GameObject;
            // Glass here is named FrameAVariableGlass.
            targetObject1.name = "FrameAVariableGlass";

            MeshFilter mf1 = targetObject1.GetComponent<MeshFilter>();
            Mesh m1 = new Mesh();
            m1.vertices = x.Vertices;
            m1.triangles = x.Triangles;
            m1.uv = x.UVS;
            m1.normals = x.Normals;
            mf1.mesh = m1;

            MeshCollider mc1 = targetObject1.GetComponent<MeshCollider>();
            if (mc1 == null)
            {
                targetObject1.AddComponent<MeshCollider>();
            }

            targetObject1.transform.localPosition = x.PosOffset3M;

            SelfManager sm1 = targetObject1.GetComponent<SelfManager>();
            sm1.typeName = x.TypeName;
            sm1.Vertices4World = x.Vertices;
            sm1.ptNumber = x.Vertices.Length;
            sm1.OwnGameObject = frameObject;

            targetObject1.transform.SetParent(frameObject.transform);
            x.AttachObject = targetObject1;
        });

        // The arc bar is built only when SecondArc is set and ArcBarIn exists; its LineVertices
        // must be non-null, because their Length is read below without a check.
        if (frameA.SecondArc && frameA.ArcBarIn != null)
        {
            GameObject targetObject2 = Instantiate(_barPrefab) as GameObject;
            // Named from its position plus ArcBarIn, for example TopArcBarIn.
            targetObject2.name = frameA.ArcBarIn._barPosition.ToString() + "ArcBarIn";

            MeshFilter mf2 = targetObject2.GetComponent<MeshFilter>();
            Mesh tmpMesh = new Mesh();
            tmpMesh.vertices = frameA.ArcBarIn.Vertices;
            tmpMesh.triangles = frameA.ArcBarIn.Triangles;
            tmpMesh.uv = frameA.ArcBarIn.UVS;
            tmpMesh.normals = frameA.ArcBarIn.Normals;
            mf2.mesh = tmpMesh;

            MeshCollider mc2 = targetObject2.GetComponent<MeshCollider>();
            if (mc2 == null)
            {
                targetObject2.AddComponent<MeshCollider>();
            }

            // Placed by PosOffset3M as a world position before parenting, like the glass panes.
            targetObject2.transform.localPosition = frameA.ArcBarIn.PosOffset3M;

            SelfManager tmpSelf = targetObject2.GetComponent<SelfManager>();
            tmpSelf.OwnGameObject = frameObject;
            tmpSelf.typeName = frameA.ArcBarIn.TypeName;
            // Both outline fields receive LineVertices, and the point count is their length.
            tmpSelf.Vertices4World = frameA.ArcBarIn.LineVertices;
            tmpSelf.Vertices4 = frameA.ArcBarIn.LineVertices;
            tmpSelf.ptNumber = frameA.ArcBarIn.LineVertices.Length;

            targetObject2.transform.SetParent(frameObject.transform);
            frameA.ArcBarIn.AttachObject = targetObject2;
        }
    }
}
