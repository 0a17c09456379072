/*
 * Builds the Unity scene objects for three kinds of opening inside an existing frame: a screen
 * sash group, a glass sash group and a double screen leaf. Each method first makes sure the
 * parameter refers to a frame, falling back to VirtualCCHelper.ReleationMap keyed by OwnID. It
 * then asks that frame model to add the element at the parameter's world position. From the
 * returned model it builds meshes from each leaf's and bar's vertex data, fills their SelfManager
 * components and parents everything under the frame's GameObject. Finally it registers a DrawTree
 * node for the new id, links it from related elements' nodes and calls UpdateStactReleation.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using System.Linq;
using UnityEngine;
internal partial class DesignCanvas : MonoBehaviour
{
    /// <summary>
    /// 添加纱窗扇组
    /// </summary>
    /// <param name="parameter"></param>
    /// <param name="_id"></param>
    private void AddScreenSashs(SashParameter parameter, int _id) //添加窗扇组，因为存在多个窗扇，这是一组窗扇
    {
        // Fills in a missing OwnFrame from the relation map. The map entry is used only when it
        // really is a Frame; any other type leaves the parameter unchanged.
        if (parameter.OwnFrame == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var frame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (frame != null)
            {
                parameter.OwnFrame = frame;
            }
        }
        // A second lookup replaces OwnFrame with the map entry when the frame model has no
        // GameObject yet. The steps below need that GameObject, because the finished group is
        // parented under it.
        if (parameter.OwnFrame.AttachObject == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var frame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (frame != null)
            {
                parameter.OwnFrame = frame;
            }
        }
        GameObject ScreenSashObject = null;

        var frameObj = parameter.OwnFrame;

        ScreenSash ScreenSash = null;
        // The frame model creates the sash model at the given world position. It returns an object
        // carrying the model (ccBase) and its relation list. If that object is null or its model
        // is not a ScreenSash, nothing is instantiated and no tree node is added.
        var returnObj = frameObj.AddScreenSash(parameter.WorldPos);
        if (returnObj != null)
        {
            ScreenSash = returnObj.ccBase as ScreenSash;
        }
        if (ScreenSash != null)
        {
            ScreenSash.OwnID = parameter.OwnID;

            // The group object starts at the origin with no parent. Each leaf's local offset below
            // is therefore also its world position until the group is parented under the frame at
            // the end.
            ScreenSashObject = Instantiate(_SashGroupPrefab) as GameObject;//开始初始化一组窗扇
            ScreenSashObject.transform.localPosition = Vector3.zero;
            ScreenSashObject.name = "ScreenSashs-" + GetGuidHashCode();
            ScreenSash.AttachObject = ScreenSashObject;
            // One child GameObject is built for each sash element, in list order. Each one holds
            // the element's leaf mesh, a LeafFrame object with the bar meshes, and the opening
            // arrow.
            for (var i = 0; i < ScreenSash._sashElementList.Count; i++)
            {
                // This is a direct cast, so an element whose leaf is not a SashLeaf throws
                // InvalidCastException instead of being skipped.
                var screensashleaf = (SashLeaf)ScreenSash._sashElementList[i]._sashLeaf;

                GameObject screenSashLeafObj = Instantiate(_ScreenSashLeafPrefab) as GameObject;//初始化一个窗扇
                screenSashLeafObj.transform.SetParent(ScreenSashObject.transform);
                MeshFilter renderMeshFilter = screenSashLeafObj.GetComponent<MeshFilter>();
                // A new Mesh is made per leaf from the model's arrays. Triangles are set after
                // vertices, because Unity checks triangle indices against the vertex count already
                // on the mesh.
                Mesh msh = new Mesh();


                msh.vertices = screensashleaf.Vertices;//平3维顶点
                msh.triangles = screensashleaf.Triangles;
                msh.uv = screensashleaf.UVS;

                msh.normals = screensashleaf.Normals;
                renderMeshFilter.mesh = msh;
                var mc = screenSashLeafObj.GetComponent<MeshCollider>();
                // A MeshCollider is added only when the prefab lacks one. An existing collider is
                // left as it is.
                if (mc == null)
                {
                    screenSashLeafObj.AddComponent<MeshCollider>();
                }

                // Copies the vertices element by element into _vertices4World. That array must be
                // at least as long as Vertices, or the loop throws IndexOutOfRangeException.
                for (var pj = 0; pj < screensashleaf.Vertices.Length; pj++)
                {
                    screensashleaf._vertices4World[pj] = screensashleaf.Vertices[pj];
                }

                // The empty LeafFrame object is appended as the last child of the leaf. It becomes
                // the parent of every bar of this leaf's frame.
                var frameObject = new GameObject();
                frameObject.transform.SetParent(screenSashLeafObj.transform);//窗扇框
                frameObject.name = "LeafFrame";
                screensashleaf._frame.AttachObject = frameObject;
                // A frame with a null bar list gets an empty LeafFrame and no bars.
                if (screensashleaf._frame.FrameBarList != null)
                {
                    screensashleaf._frame.FrameBarList.ForEach(x =>//窗扇框边框的生成
                    {
                        GameObject barObj = Instantiate(_barPrefab) as GameObject;
                        barObj.name = x._barPosition.ToString() + "-" + GetGuidHashCode();
                        MeshFilter barMesh = barObj.GetComponent<MeshFilter>();
                        Mesh mesh = new Mesh();


                        mesh.vertices = x.Vertices;
                        mesh.triangles = x.Triangles;
                        mesh.uv = x.UVS;

                        mesh.normals = x.Normals;
                        barMesh.mesh = mesh;
                        var barmc = barObj.GetComponent<MeshCollider>();
                        if (barmc == null)
                        {
                            barObj.AddComponent<MeshCollider>();
                        }

                        for (var w = 0; w < x.Vertices.Length; w++)
                        {
                            x._vertices4World[w] = x.Vertices[w];
                        }


                        // The bar is placed at PosOffset3M before it is parented. SetParent keeps
                        // world position by default, so the bar keeps this spot and then moves
                        // with LeafFrame when that is placed at P1M3.
                        barObj.transform.localPosition = x.PosOffset3M;
                        var sm = barObj.GetComponent<SelfManager>();
                        sm.typeName = x._barPosition.ToString();
                        sm.Vertices4World = x._vertices4World;
                        sm.Vertices4 = x.Vertices4;
                        // ptNumber comes from the Vertices4World property's length, while the
                        // array handed over is the _vertices4World field.
                        sm.ptNumber = x.Vertices4World.Length;
                        // Every bar's SelfManager points to the whole sash group rather than to
                        // its own leaf.
                        sm.OwnGameObject = ScreenSashObject;
                        barObj.transform.SetParent(frameObject.transform);
                        x.AttachObject = barObj;
                    });
                }
                // The leaf's offset is set first and the frame's world position after it, so
                // LeafFrame ends up at P1M3 in world space whatever the leaf offset is.
                screenSashLeafObj.transform.localPosition = screensashleaf.PosOffset3M;
                frameObject.transform.position = screensashleaf.P1M3;
                var slsm = screenSashLeafObj.GetComponent<SelfManager>();
                slsm.Vertices4World = screensashleaf._vertices4World;
                slsm.Vertices4 = screensashleaf.Vertices4;
                slsm.ptNumber = screensashleaf.Vertices4World.Length;
                slsm.OwnGameObject = ScreenSashObject;

                // Child 0 is taken as the arrow object. SetParent appends, so LeafFrame comes
                // after any children the prefab already had.
                if (screenSashLeafObj.transform.childCount > 0)//窗扇打开线条的生成
                {

                    var go = screenSashLeafObj.transform.GetChild(0).gameObject;
                    // This sets the world position, not the local one. The arrow is pulled to the
                    // origin with a slight negative Z before the leaf gets its PathWay shift.
                    go.transform.position = new Vector3(0, 0, -0.001f);
                    MeshFilter renderMeshFilter2 = go.GetComponent<MeshFilter>();
                    renderMeshFilter2.mesh = screensashleaf.GetArrowMesh();
                    // Reading renderer.material gives this renderer its own material instance, so
                    // the texture change does not affect other leaves.
                    var material = go.GetComponent<MeshRenderer>().material;
                    Texture2D texture2D = null;
                    // The arrow texture is picked from the opening way. Any way not listed leaves
                    // texture2D null, and then the material keeps the texture it already has.
                    if (screensashleaf.LeafOpenWay == LeafOpenWay.LeftPush)
                    {
                        texture2D = (Texture2D)Resources.Load("Textures/Arrow/left");
                    }
                    else if (screensashleaf.LeafOpenWay == LeafOpenWay.RigthPush)
                    {
                        texture2D = (Texture2D)Resources.Load("Textures/Arrow/right");
                    }
                    else if (screensashleaf.LeafOpenWay == LeafOpenWay.LeftRigthPush)
                    {
                        texture2D = (Texture2D)Resources.Load("Textures/Arrow/leftright");
                    }
                    else if (screensashleaf.LeafOpenWay == LeafOpenWay.UpPush)
                    {
                        texture2D = (Texture2D)Resources.Load("Textures/Arrow/up");
                    }
                    else if (screensashleaf.LeafOpenWay == LeafOpenWay.DownPush)
                    {
                        texture2D = (Texture2D)Resources.Load("Textures/Arrow/down");
                    }
                    else if (screensashleaf.LeafOpenWay == LeafOpenWay.UpDownPush)
                    {
                        texture2D = (Texture2D)Resources.Load("Textures/Arrow/updown");
                    }
                    // Resources.Load returns null when the asset is missing at that path, so a
                    // missing arrow image also leaves the material unchanged.
                    if (texture2D != null)
                    {
                        material.SetTexture("_MainTex", texture2D);
                    }
                }
                screensashleaf.AttachObject = screenSashLeafObj;

                // PathWay is added on top of the Z already set from PosOffset3M. For example, an
                // offset Z of 0.02 plus a PathWay of 0.05 gives a local Z of 0.07.
                screenSashLeafObj.transform.localPosition += new Vector3(0, 0, screensashleaf.PathWay);
            }
            // Parenting happens after all leaves are built. Because world position is kept, the
            // leaves stay where they were placed.
            ScreenSashObject.transform.SetParent(frameObj.AttachObject.transform);
            // Registers a node for the new element id in the shared DrawTree, so later relation
            // lookups can find it by id.
            var frameTree = new BoTree<int>();
            frameTree.Data = _id;
            VirtualCCHelper.DrawTree.AddNode(frameTree);
            // For each related element, the id of its GameObject is looked up, and negative ids
            // are skipped. The new node is added to that element's node, unless a node with the
            // same id is already listed. This avoids duplicate links when the method runs again
            // for the same id.
            returnObj.releationlist.ForEach(x =>
            {
                int targetID = VirtualCCHelper.GetIDByCCGameObject(x.OwnElement.AttachObject);
                if (targetID >= 0)
                {
                    var target = VirtualCCHelper.DrawTree.Nodes.Where(item => item.Data == targetID).FirstOrDefault();
                    if (!target.ReleationData.Any(item => item.Data == _id))
                    {
                        target.ReleationData.Add(frameTree);
                    }
                }
            });
            // Runs only when a sash model was created, and gets the group object together with its
            // model.
            UpdateStactReleation(_id, ScreenSashObject, ScreenSash);
        }
    }
    /// <summary>
    /// 添加玻璃窗扇
    /// </summary>
    /// <param name="parameter"></param>
    /// <param name="_id"></param>
    private void AddGlassSashs(SashParameter parameter, int _id) //添加窗扇
    {
        // Same frame fallback as in AddScreenSashs, first when OwnFrame is null and then when it
        // has no GameObject.
        if (parameter.OwnFrame == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var frame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (frame != null)
            {
                parameter.OwnFrame = frame;
            }
        }
        if (parameter.OwnFrame.AttachObject == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var frame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (frame != null)
            {
                parameter.OwnFrame = frame;
            }
        }
        GameObject GlassSashObject = null;

        var frameObj = parameter.OwnFrame;

        GlassSash GlassSash = null;
        // The frame model creates a GlassSash here. A null result, or a result whose model is not
        // a GlassSash, skips all scene building.
        var returnObj = frameObj.AddGlassSash(parameter.WorldPos);
        if (returnObj != null)
        {
            GlassSash = returnObj.ccBase as GlassSash;
        }
        if (GlassSash != null)
        {
            GlassSash.OwnID = parameter.OwnID;

            // The glass group reuses the shared sash group prefab; only the leaf prefab differs
            // from the screen version.
            GlassSashObject = Instantiate(_SashGroupPrefab) as GameObject;//开始初始化一组窗扇
            GlassSashObject.transform.localPosition = Vector3.zero;
            GlassSashObject.name = "GlassSashs-" + GetGuidHashCode();
            GlassSash.AttachObject = GlassSashObject;
            for (var i = 0; i < GlassSash._sashElementList.Count; i++)
            {
                // The variable name aside, this holds the glass sash element's SashLeaf, cast
                // directly, so any other leaf type throws.
                var ScreenSashleaf = (SashLeaf)GlassSash._sashElementList[i]._sashLeaf;

                // Each glass leaf is instantiated from the glass leaf prefab and goes through the
                // same mesh, collider, frame and bar steps as the screen leaves.
                GameObject glassSashLeafObj = Instantiate(_GlassSashLeafPrefab) as GameObject;//初始化一个窗扇
                glassSashLeafObj.transform.SetParent(GlassSashObject.transform);
                MeshFilter renderMeshFilter = glassSashLeafObj.GetComponent<MeshFilter>();
                Mesh msh = new Mesh();


                msh.vertices = ScreenSashleaf.Vertices;//平3维顶点
                msh.triangles = ScreenSashleaf.Triangles;
                msh.uv = ScreenSashleaf.UVS;

                msh.normals = ScreenSashleaf.Normals;
                renderMeshFilter.mesh = msh;
                var mc = glassSashLeafObj.GetComponent<MeshCollider>();
                if (mc == null)
                {
                    glassSashLeafObj.AddComponent<MeshCollider>();
                }

                // _vertices4World must be at least as long as Vertices for this copy to succeed.
                for (var pj = 0; pj < ScreenSashleaf.Vertices.Length; pj++)
                {
                    ScreenSashleaf._vertices4World[pj] = ScreenSashleaf.Vertices[pj];
                }

                var frameObject = new GameObject();
                frameObject.transform.SetParent(glassSashLeafObj.transform);//窗扇框
                frameObject.name = "LeafFrame";
                ScreenSashleaf._frame.AttachObject = frameObject;
                if (ScreenSashleaf._frame.FrameBarList != null)
                {
                    ScreenSashleaf._frame.FrameBarList.ForEach(x =>//窗扇框边框的生成
                    {
                        GameObject barObj = Instantiate(_barPrefab) as GameObject;
                        barObj.name = x._barPosition.ToString() + "-" + GetGuidHashCode();
                        MeshFilter barMesh = barObj.GetComponent<MeshFilter>();
                        Mesh mesh = new Mesh();


                        mesh.vertices = x.Vertices;
                        mesh.triangles = x.Triangles;
                        mesh.uv = x.UVS;

                        mesh.normals = x.Normals;
                        barMesh.mesh = mesh;
                        var barmc = barObj.GetComponent<MeshCollider>();
                        if (barmc == null)
                        {
                            barObj.AddComponent<MeshCollider>();
                        }

                        for (var w = 0; w < x.Vertices.Length; w++)
                        {
                            x._vertices4World[w] = x.Vertices[w];
                        }


                        // As in the screen version, bars are placed before parenting, then follow
                        // LeafFrame when it is moved to P1M3.
                        barObj.transform.localPosition = x.PosOffset3M;
                        var sm = barObj.GetComponent<SelfManager>();
                        sm.typeName = x._barPosition.ToString();
                        sm.Vertices4World = x._vertices4World;
                        sm.Vertices4 = x.Vertices4;
                        sm.ptNumber = x.Vertices4World.Length;
                        sm.OwnGameObject = GlassSashObject;
                        barObj.transform.SetParent(frameObject.transform);
                        x.AttachObject = barObj;
                    });
                }
                // The leaf offset comes first and the frame's world position second, so the frame
                // lands at P1M3 in world space.
                glassSashLeafObj.transform.localPosition = ScreenSashleaf.PosOffset3M;
                frameObject.transform.position = ScreenSashleaf.P1M3;
                var slsm = glassSashLeafObj.GetComponent<SelfManager>();
                slsm.Vertices4World = ScreenSashleaf._vertices4World;
                slsm.Vertices4 = ScreenSashleaf.Vertices4;
                slsm.ptNumber = ScreenSashleaf.Vertices4World.Length;
                slsm.OwnGameObject = GlassSashObject;

                if (glassSashLeafObj.transform.childCount > 0)//窗扇打开线条的生成
                {

                    var go = glassSashLeafObj.transform.GetChild(0).gameObject;
                    // Unlike the screen version, the arrow object is stored on the leaf as
                    // AttachArrow, so the leaf model can reach it later.
                    ScreenSashleaf.AttachArrow = go;
                    go.transform.position = new Vector3(0, 0, -0.001f);
                    MeshFilter renderMeshFilter2 = go.GetComponent<MeshFilter>();
                    renderMeshFilter2.mesh = ScreenSashleaf.GetArrowMesh();
                    var material = go.GetComponent<MeshRenderer>().material;
                    Texture2D texture2D = null;
                    // The texture follows the same opening-way mapping as in the screen sash.
                    // Unlisted ways keep the material's existing texture.
                    if (ScreenSashleaf.LeafOpenWay == LeafOpenWay.LeftPush)
                    {
                        texture2D = (Texture2D)Resources.Load("Textures/Arrow/left");
                    }
                    else if (ScreenSashleaf.LeafOpenWay == LeafOpenWay.RigthPush)
                    {
                        texture2D = (Texture2D)Resources.Load("Textures/Arrow/right");
                    }
                    else if (ScreenSashleaf.LeafOpenWay == LeafOpenWay.LeftRigthPush)
                    {
                        texture2D = (Texture2D)Resources.Load("Textures/Arrow/leftright");
                    }
                    else if (ScreenSashleaf.LeafOpenWay == LeafOpenWay.UpPush)
                    {
                        texture2D = (Texture2D)Resources.Load("Textures/Arrow/up");
                    }
                    else if (ScreenSashleaf.LeafOpenWay == LeafOpenWay.DownPush)
                    {
                        texture2D = (Texture2D)Resources.Load("Textures/Arrow/down");
                    }
                    else if (ScreenSashleaf.LeafOpenWay == LeafOpenWay.UpDownPush)
                    {
                        texture2D = (Texture2D)Resources.Load("Textures/Arrow/updown");
                    }
                    if (texture2D != null)
                    {
                        material.SetTexture("_MainTex", texture2D);
                    }
                }
                ScreenSashleaf.AttachObject = glassSashLeafObj;

                // The final local Z is the PosOffset3M Z plus PathWay, applied after the arrow's
                // world position was set.
                glassSashLeafObj.transform.localPosition += new Vector3(0, 0, ScreenSashleaf.PathWay);
            }
            // The group keeps its world placement when it is parented under the frame's
            // GameObject.
            GlassSashObject.transform.SetParent(frameObj.AttachObject.transform);
            var frameTree = new BoTree<int>();
            frameTree.Data = _id;
            VirtualCCHelper.DrawTree.AddNode(frameTree);
            // Links the new node from each related element's node, skipping negative ids and ids
            // already linked to _id.
            returnObj.releationlist.ForEach(x =>
            {
                int targetID = VirtualCCHelper.GetIDByCCGameObject(x.OwnElement.AttachObject);
                if (targetID >= 0)
                {
                    var target = VirtualCCHelper.DrawTree.Nodes.Where(item => item.Data == targetID).FirstOrDefault();
                    if (!target.ReleationData.Any(item => item.Data == _id))
                    {
                        target.ReleationData.Add(frameTree);
                    }
                }
            });
            UpdateStactReleation(_id, GlassSashObject, GlassSash);
        }
    }
    /// <summary>
    /// Builds a double screen leaf. The prefab's children are mapped to the model's left and right
    /// leaves, and each gets its mesh, bars, optional lock, opening-way mesh and rotation.
    /// </summary>
    private void AddDoubleScreenLeaf(DoubleLeafParameter parameter, int _id) //添加双纱扇
    {
        if (parameter.OwnFrame == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var frame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (frame != null)
            {
                parameter.OwnFrame = frame;
            }
        }
        // Same fallback as the sash methods: OwnFrame is taken from the relation map when its
        // GameObject is missing.
        if (parameter.OwnFrame.AttachObject == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var frame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (frame != null)
            {
                parameter.OwnFrame = frame;
            }
        }
        GameObject doubleGlassLeaf = null;

        var frameObj = parameter.OwnFrame;

        DoubleScreenLeaf doubleScreenLeaf = null;
        // The frame model creates the DoubleScreenLeaf at the world position. Without a
        // DoubleScreenLeaf model, the block below is skipped.
        var returnObj = frameObj.AddDoubleScreenLeaf(parameter.WorldPos);
        if (returnObj != null)
        {
            doubleScreenLeaf = returnObj.ccBase as DoubleScreenLeaf;
        }
        if (doubleScreenLeaf != null)
        {
            doubleScreenLeaf.OwnID = parameter.OwnID;
            // Unlike the sash groups, this instance's position is not reset before it is parented
            // under the frame.
            doubleGlassLeaf = Instantiate(_doubleScreenLeafPrefab) as GameObject;//双纱扇的实体化
            doubleGlassLeaf.name = "DoubleScreenLeaf-" + GetGuidHashCode();
            doubleScreenLeaf.AttachObject = doubleGlassLeaf;
            // Walks the prefab's own children. New objects go under each child, not under the
            // root, so childCount stays the same during the loop.
            for (var i = 0; i < doubleGlassLeaf.transform.childCount; i++)
            {
                var dg = doubleGlassLeaf.transform.GetChild(i).gameObject;
                Leaf screenLeaf = null;
                // Children are matched by name. A child with any other name is also filled from
                // the left leaf.
                if (dg.name == "LeftScreenLeaf")
                {
                    screenLeaf = doubleScreenLeaf._leftLeaf;
                }
                else if (dg.name == "RightScreenLeaf")
                {
                    screenLeaf = doubleScreenLeaf._rightLeaf;
                }
                else
                {
                    screenLeaf = doubleScreenLeaf._leftLeaf;
                }
                MeshFilter renderMeshFilter = dg.GetComponent<MeshFilter>();
                Mesh msh = new Mesh();


                msh.vertices = screenLeaf.Vertices;//平3维顶点
                msh.triangles = screenLeaf.Triangles;
                msh.uv = screenLeaf.UVS;

                msh.normals = screenLeaf.Normals;
                renderMeshFilter.mesh = msh;
                var mc = dg.GetComponent<MeshCollider>();
                if (mc == null)
                {
                    dg.AddComponent<MeshCollider>();
                }

                // _vertices4World must be at least as long as Vertices for this copy.
                for (var pj = 0; pj < screenLeaf.Vertices.Length; pj++)
                {
                    screenLeaf._vertices4World[pj] = screenLeaf.Vertices[pj];
                }

                var frameObject = new GameObject();
                frameObject.transform.SetParent(dg.transform);
                frameObject.name = "LeafFrame";
                screenLeaf._frame.AttachObject = frameObject;
                if (screenLeaf._frame.FrameBarList != null)
                {
                    screenLeaf._frame.FrameBarList.ForEach(x =>//双纱扇边框的生成
                    {
                        GameObject barObj = Instantiate(_barPrefab) as GameObject;
                        barObj.name = x._barPosition.ToString() + "-" + GetGuidHashCode();
                        MeshFilter barMesh = barObj.GetComponent<MeshFilter>();
                        Mesh mesh = new Mesh();


                        mesh.vertices = x.Vertices;
                        mesh.triangles = x.Triangles;
                        mesh.uv = x.UVS;

                        mesh.normals = x.Normals;
                        barMesh.mesh = mesh;
                        var barmc = barObj.GetComponent<MeshCollider>();
                        if (barmc == null)
                        {
                            barObj.AddComponent<MeshCollider>();
                        }

                        for (var w = 0; w < x.Vertices.Length; w++)
                        {
                            x._vertices4World[w] = x.Vertices[w];
                        }


                        // The bar is placed before parenting and then moves with LeafFrame, whose
                        // world position is set to P1M3 after the loop.
                        barObj.transform.localPosition = x.PosOffset3M;
                        var barSm = barObj.GetComponent<SelfManager>();
                        barSm.typeName = x._barPosition.ToString();
                        barSm.Vertices4World = x._vertices4World;
                        barSm.Vertices4 = x.Vertices4;
                        barSm.ptNumber = x.Vertices4World.Length;
                        // Each bar's SelfManager points to the whole double leaf object.
                        barSm.OwnGameObject = doubleGlassLeaf;
                        barObj.transform.SetParent(frameObject.transform);
                        x.AttachObject = barObj;
                    });
                }
                dg.transform.localPosition = screenLeaf.PosOffset3M;
                frameObject.transform.position = screenLeaf.P1M3;
                // A lock is created only when the configuration asks for locks and this leaf has
                // none yet, so running the method again does not add a second lock.
                if (VirtualCCHelper.ParaConfig.LoadLock && screenLeaf.LockObj == null)
                {
                    var lockIns = Instantiate(_lockPrefab) as GameObject;

                    screenLeaf.LockObj = lockIns;
                    lockIns.name = "Lock";
                    lockIns.transform.SetParent(frameObject.transform);
                    // The lock goes on the bar opposite the side named in the opening way.
                    // Left-opening leaves use the right bar with X mirrored by a scale of -1;
                    // right-opening leaves use the left bar at normal scale. Other opening ways
                    // keep the position the prefab instance had when it was parented.
                    if (screenLeaf.LeafOpenWay == LeafOpenWay.OutwardLeft || screenLeaf.LeafOpenWay == LeafOpenWay.InwardLeft)
                    {
                        lockIns.transform.localPosition = screenLeaf._frame.rightBar.CenterPtM3;
                        lockIns.transform.localRotation = Quaternion.identity;
                        lockIns.transform.localScale = new Vector3(-1, 1, 1);
                    }
                    else if (screenLeaf.LeafOpenWay == LeafOpenWay.OutwardRight || screenLeaf.LeafOpenWay == LeafOpenWay.InwardRight)
                    {
                        lockIns.transform.localPosition = screenLeaf._frame.leftBar.CenterPtM3;
                        lockIns.transform.localRotation = Quaternion.identity;
                        lockIns.transform.localScale = Vector3.one;
                    }
                }
                var sm = dg.GetComponent<SelfManager>();
                sm.Vertices4World = screenLeaf._vertices4World;
                sm.Vertices4 = screenLeaf.Vertices4;
                sm.ptNumber = screenLeaf.Vertices4World.Length;
                sm.OwnGameObject = doubleGlassLeaf;

                // Every child named OpenWay gets its own mesh. LeafFrame and the lock are named
                // differently, so they never match.
                for (var j = 0; j < dg.transform.childCount; j++)
                {
                    if (dg.transform.GetChild(j).gameObject.name == "OpenWay")
                    {
                        GameObject openWay = dg.transform.GetChild(j).gameObject;
                        // The local X is kept, and Z comes from GetZValue keyed by the object's
                        // name, which is always "OpenWay" inside this branch.
                        openWay.transform.localPosition = new Vector3(openWay.transform.localPosition.x, openWay.transform.localPosition.y, VirtualCCHelper.GetZValue(openWay.name));
                        MeshFilter vbr = openWay.GetComponent<MeshFilter>();
                        Mesh msh2 = new Mesh();
                        // Only vertices and triangles are set here; no UVs or normals are assigned
                        // to the opening-way mesh.
                        msh2.vertices = screenLeaf.OpenWayFrameVertices;
                        msh2.triangles = screenLeaf.OpenWayTriangles;
                       

                        vbr.mesh = msh2;
                        var sm2 = openWay.GetComponent<SelfManager>();
                        sm2.Vertices4World = screenLeaf.OpenWayVertices4World;
                        sm2.Vertices4 = screenLeaf.OpenWayVertices4;
                        sm2.ptNumber = screenLeaf.OpenWayPtLength;
                        // FullLine is 0 when the opening way's numeric value is below 6 and 1
                        // otherwise. For example, a value of 5 gives 0 and a value of 6 gives 1.
                        sm2.FullLine = (int)screenLeaf.LeafOpenWay < 6 ? 0 : 1;
                    }
                }
                screenLeaf.AttachObject = dg;
                // The rotation for the opening way and angle is applied last, after the mesh, bars
                // and lock are already placed under this child.
                VirtualCCHelper.SetLeafRotation(dg, screenLeaf.LeafOpenWay, screenLeaf.Angle);
            }
            // The double leaf keeps its world placement when it is parented under the frame's
            // GameObject.
            doubleGlassLeaf.transform.SetParent(frameObj.AttachObject.transform);
            var frameTree = new BoTree<int>();
            frameTree.Data = _id;
            VirtualCCHelper.DrawTree.AddNode(frameTree);
            // Links the new node from related elements' nodes, skipping negative ids and
            // duplicates of _id.
            returnObj.releationlist.ForEach(x =>
            {
                int targetID = VirtualCCHelper.GetIDByCCGameObject(x.OwnElement.AttachObject);
                if (targetID >= 0)
                {
                    var target = VirtualCCHelper.DrawTree.Nodes.Where(item => item.Data == targetID).FirstOrDefault();
                    if (!target.ReleationData.Any(item => item.Data == _id))
                    {
                        target.ReleationData.Add(frameTree);
                    }
                }
            });
        }
        // This call sits outside the null check above, so it runs even when no double leaf was
        // created; then it receives null for both the object and the model.
        UpdateStactReleation(_id, doubleGlassLeaf, doubleScreenLeaf);
    }
}
