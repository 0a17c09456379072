/*
 * Builds the scene objects for three kinds of sash leaf (a two-pane glass leaf, a single solid
 * leaf, and a leaf with a nested inner frame) after the owning frame has created the leaf model.
 * Each method first settles which Frame owns the leaf and asks that frame to create the model. It
 * then instantiates a prefab, copies the model's vertices, triangles, UVs and normals into new
 * meshes, and builds an empty LeafFrame child that holds one object per frame bar and an optional
 * lock. SelfManager components on the leaf, the bars and the OpenWay mark receive point data and a
 * link back to a leaf object. Last, the leaf is parented under the frame's object, turned for its
 * opening way, added as a node to the shared draw tree and linked to related nodes before
 * UpdateStactReleation runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Vectrosity;
using System.Linq;
using UnityEngine.SceneManagement;
using Assets;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine.Networking;

internal partial class DesignCanvas : MonoBehaviour
{
    #region //Sash 扇

    /// <summary>
    /// 添加双玻扇
    /// </summary>
    /// <param name="parameter"></param>
    /// <param name="_id"></param>
    private void AddDoubleGlassLeaf(DoubleLeafParameter parameter, int _id)
    {
        //替换框关系
        if (parameter.OwnFrame == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            // When the parameter carries no frame, the Frame stored in ReleationMap under OwnID is
            // used instead; an entry that is not a Frame leaves OwnFrame null.
            var virFrame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (virFrame != null)
            {
                parameter.OwnFrame = virFrame;
            }
        }
        // The mapped frame is also swapped in when the current frame has no scene object yet,
        // since the leaf is parented under frame.AttachObject further down. OwnFrame must be
        // non-null here, because its AttachObject is read directly.
        if (parameter.OwnFrame.AttachObject == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var virFrame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (virFrame != null)
            {
                parameter.OwnFrame = virFrame;
            }
        }

        GameObject doubleGlassLeaf = null;
        var frame = parameter.OwnFrame;
        DoubleGlassLeaf doubleGlassLeafValue = null;//创建新的双玻璃扇对象
        // The frame creates the leaf model at the world position and returns its element (ccBase)
        // and related elements (releationlist); a null result or an element of another type skips
        // all scene and tree work below.
        var struTemp = frame.AddDoubleGlassLeaf(parameter.WorldPos);
        if (struTemp != null)
        {
            doubleGlassLeafValue = struTemp.ccBase as DoubleGlassLeaf;
        }

        if (doubleGlassLeafValue != null)
        {
            //bindId
            doubleGlassLeafValue.OwnID = parameter.OwnID;

            // The prefab copy starts with no parent; its name gets a suffix from GetGuidHashCode.
            doubleGlassLeaf = Instantiate(_doubleGlassLeafPrefab)as GameObject;
            doubleGlassLeaf.name = "DoubleGlassLeaf-" + GetGuidHashCode();
            doubleGlassLeafValue.AttachObject = doubleGlassLeaf;

            // Each direct child of the prefab becomes one pane, and the child's name decides which
            // of the two leaf models feeds it.
            for (int i = 0; i < doubleGlassLeaf.transform.childCount; i++)
            {
                var childObject = doubleGlassLeaf.transform.GetChild(i).gameObject;
               
                Leaf singleLeaf = null;//左右扇的选择
                if (childObject.name == "LeftGlassLeaf")
                {
                    singleLeaf = doubleGlassLeafValue._leftLeaf;
                }
                else if (childObject.name == "RightGlassLeaf")
                {
                    singleLeaf = doubleGlassLeafValue._rightLeaf;
                }
                else
                {
                    // A child that is neither LeftGlassLeaf nor RightGlassLeaf is also filled from
                    // the left model, so it overwrites the left model's AttachObject and LeafFrame
                    // object with its own.
                    singleLeaf = doubleGlassLeafValue._leftLeaf;
                }
                //扇片
                var meshFilter = childObject.GetComponent<MeshFilter>();

                // A fresh Mesh per child keeps the panes from sharing geometry; vertices go in
                // before triangles because Unity rejects triangle indices past the current vertex
                // count.
                Mesh mesh = new Mesh(); //用来保存Filter数据

                mesh.vertices = singleLeaf.Vertices;
                mesh.triangles = singleLeaf.Triangles;
                mesh.uv = singleLeaf.UVS;
                mesh.normals = singleLeaf.Normals;

                meshFilter.mesh = mesh;

                // A collider already on the prefab child is kept as it is; one is added only when
                // missing.
                MeshCollider meshCollider = childObject.GetComponent<MeshCollider>();
                if (meshCollider == null)
                {
                    childObject.AddComponent<MeshCollider>();
                }

                // Copies the local vertices unchanged into _vertices4World, which must hold at
                // least Vertices.Length entries; no transform is applied.
                for (int k = 0; k < singleLeaf.Vertices.Length; k++)
                {
                    singleLeaf._vertices4World[k] = singleLeaf.Vertices[k];
                }

                // The empty LeafFrame object groups the bars and the lock under the pane, and the
                // pane's inner frame model is pointed at it.
                var frameObject = new GameObject();
                frameObject.transform.SetParent(childObject.transform);
                frameObject.name = "LeafFrame";
                singleLeaf._frame.AttachObject = frameObject;

                // A null bar list builds no bars, as does an empty one.
                if (singleLeaf._frame.FrameBarList != null)
                {
                    //borderbar 边框条
                    singleLeaf._frame.FrameBarList.ForEach(x =>
                    {
                        // One bar object per frame bar, named after the bar's position value, with
                        // mesh and point data taken from that bar model.
                        GameObject obj = Instantiate(_barPrefab) as GameObject;
                        obj.name = x._barPosition.ToString() + "-" + GetGuidHashCode();
                        MeshFilter meshFilterTemp = obj.GetComponent<MeshFilter>();

                        Mesh meshTemp = new Mesh(); //用来保存Filter数据

                        meshTemp.vertices = x.Vertices;
                        meshTemp.triangles = x.Triangles;
                        meshTemp.uv = x.UVS;
                        meshTemp.normals = x.Normals;

                        meshFilterTemp.mesh = meshTemp;

                        MeshCollider meshColliderTemp = obj.GetComponent<MeshCollider>();
                        if (meshColliderTemp == null)
                        {
                            obj.AddComponent<MeshCollider>();
                        }

                        for (int k = 0; k < x.Vertices.Length; k++)
                        {
                            x._vertices4World[k] = x.Vertices[k];
                        }

                        // Set while the bar has no parent; the one-argument SetParent below keeps
                        // this world position, and when LeafFrame is moved later the bars move
                        // with it.
                        obj.transform.localPosition = x.PosOffset3M;
                        SelfManager selfManager = obj.GetComponent<SelfManager>();
                        selfManager.typeName = x._barPosition.ToString();
                        selfManager.Vertices4World = x._vertices4World;
                        selfManager.Vertices4 = x.Vertices4;
                        selfManager.ptNumber = x.Vertices4World.Length;
                        // Every bar's OwnGameObject points to the whole double-glass object, not
                        // to its pane.
                        selfManager.OwnGameObject = doubleGlassLeaf;

                        obj.transform.SetParent(frameObject.transform);
                        x.AttachObject = obj;
                    });
                }

                // A lock is built only when the config enables locks and the pane has none yet, so
                // a model that already holds a lock gets no second one.
                if (VirtualCCHelper.ParaConfig.LoadLock && singleLeaf.LockObj == null)
                {
                    GameObject obj = Instantiate(_lockPrefab) as GameObject;
                    singleLeaf.LockObj = obj;
                    obj.name = "Lock";
                    obj.transform.SetParent(frameObject.transform);
                    //设置锁的位置
                    if (singleLeaf.LeafOpenWay == LeafOpenWay.OutwardLeft || singleLeaf.LeafOpenWay == LeafOpenWay.InwardLeft)
                    {
                        obj.transform.localPosition = singleLeaf._frame.rightBar.CenterPtM3;
                        obj.transform.localRotation = Quaternion.identity;
                        obj.transform.localScale = new Vector3(-1, 1, 1);
                    }
                    else if (singleLeaf.LeafOpenWay == LeafOpenWay.OutwardRight || singleLeaf.LeafOpenWay == LeafOpenWay.InwardRight)
                    {
                        obj.transform.localPosition = singleLeaf._frame.leftBar.CenterPtM3;
                        obj.transform.localRotation = Quaternion.identity;
                        obj.transform.localScale = Vector3.one;
                    }
                }

                // The pane offset is local to the prefab root; LeafFrame is then placed at P1M3 in
                // world space and carries its bars and lock along.
                childObject.transform.localPosition = singleLeaf.PosOffset3M;
                frameObject.transform.position = singleLeaf.P1M3;

                // The pane's SelfManager gets the pane's points but, like the bars, links to the
                // whole double-glass object.
                SelfManager sm = childObject.GetComponent<SelfManager>();
                sm.Vertices4World = singleLeaf._vertices4World;
                sm.Vertices4 = singleLeaf.Vertices4;
                sm.ptNumber = singleLeaf.Vertices4World.Length;
                sm.OwnGameObject = doubleGlassLeaf;
                //openway
                for (int j = 0; j < childObject.transform.childCount; j++)
                {
                    // Only direct children of the pane named OpenWay get the opening-way mark; a
                    // pane without such a child gets none.
                    if (childObject.transform.GetChild(j).gameObject.name == "OpenWay")
                    {
                        GameObject opObj = childObject.transform.GetChild(j).gameObject;
                        // The x is kept. Depth comes from GetZValue keyed by the object's name, so
                        // every OpenWay mark sits at the same depth.
                        opObj.transform.localPosition = new Vector3(opObj.transform.localPosition.x, opObj.transform.localPosition.y, VirtualCCHelper.GetZValue(opObj.name));
                        MeshFilter opMeshFilter = opObj.GetComponent<MeshFilter>();

                        Mesh mesh1 = new Mesh(); //用来保存Filter数据

                        // The mark mesh gets only vertices and triangles, with no UVs or normals.
                        mesh1.vertices = singleLeaf.OpenWayFrameVertices;
                        mesh1.triangles = singleLeaf.OpenWayTriangles;
                        opMeshFilter.mesh = mesh1;

                        SelfManager selfManager = opObj.GetComponent<SelfManager>();
                        selfManager.Vertices4World = singleLeaf.OpenWayVertices4World;
                        selfManager.Vertices4 = singleLeaf.OpenWayVertices4;
                        selfManager.ptNumber = singleLeaf.OpenWayPtLength;
                        // FullLine is 0 for opening-way values below 6 and 1 otherwise; a value of
                        // 5 gives 0, and 6 gives 1.
                        selfManager.FullLine = (int)singleLeaf.LeafOpenWay < 6 ? 0 : 1;

                    }
                }

                // AttachObject is set before SetLeafRotation, which receives the pane object and
                // an angle of 0 for every pane.
                singleLeaf.AttachObject = childObject;
                //打开方式转向
                VirtualCCHelper.SetLeafRotation(childObject, singleLeaf.LeafOpenWay, 0); 
            }

            // Parenting comes after all positions are set; the one-argument SetParent keeps the
            // world pose, so the placement above holds in world terms.
            doubleGlassLeaf.transform.SetParent(frame.AttachObject.transform);

            //添加到属性关系树中
            BoTree<int> frameTree = new BoTree<int>();
            // The node carries _id and joins the shared draw tree before any relation refers to
            // it.
            frameTree.Data = _id;
            VirtualCCHelper.DrawTree.AddNode(frameTree);
            //关系处理
            struTemp.releationlist.ForEach(x =>
            {
                // Each related element is mapped back to an id through its scene object; a
                // negative id skips that relation.
                int targetID = VirtualCCHelper.GetIDByCCGameObject(x.OwnElement.AttachObject);
                if (targetID >= 0)
                {
                    // The first node with that id is used; a node must exist for each non-negative
                    // id, since its ReleationData is read directly.
                    var targetTree = VirtualCCHelper.DrawTree.Nodes.Where(item => item.Data == targetID).FirstOrDefault();
                    //判重
                    if (!targetTree.ReleationData.Any(item => item.Data == _id))
                    {
                        // Keyed by Data, so a relation is never added twice: if node 3 already
                        // lists a child with Data 7, relating leaf 7 to it again adds nothing.
                        targetTree.ReleationData.Add(frameTree);
                    }
                }
            });

            // Runs last, after the object is parented and its tree node exists.
            UpdateStactReleation(_id,doubleGlassLeaf, doubleGlassLeafValue);
        }
    }

    /// <summary>
    /// 添加实体门扇
    /// </summary>
    /// <param name="parameter"></param>
    /// <param name="_id"></param>
    private void AddScreenLeaf(LeafParameter parameter, int _id)
    {
        //替换框关系
        if (parameter.OwnFrame == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            // Frame resolution follows the same two steps: a missing frame, or a frame without a
            // scene object, is replaced by the Frame mapped to OwnID when there is one.
            var virFrame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (virFrame != null)
            {
                parameter.OwnFrame = virFrame;
            }
        }
        if (parameter.OwnFrame.AttachObject == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var virFrame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (virFrame != null)
            {
                parameter.OwnFrame = virFrame;
            }
        }

        GameObject screenLeaf = null;
        var frame = parameter.OwnFrame;
        ScreenLeaf screenLeafValue = null;//创建新的实体门扇对象
        // A null result or an element that is not a ScreenLeaf ends the method with nothing built.
        var struTemp = frame.AddScreenLeaf(parameter.WorldPos);
        if (struTemp != null)
        {
            screenLeafValue = struTemp.ccBase as ScreenLeaf;
        }

        if (screenLeafValue != null)
        {
            //bindID
            screenLeafValue.OwnID = parameter.OwnID;

            // The prefab root itself carries the leaf mesh, collider and SelfManager; unlike the
            // double-glass leaf, there are no pane children.
            screenLeaf = Instantiate(_screenLeafPrefab) as GameObject;
            screenLeaf.name = "ScreenLeaf-" + GetGuidHashCode();

            //扇片
            var meshFilter = screenLeaf.GetComponent<MeshFilter>();

            Mesh mesh = new Mesh(); //用来保存Filter数据

            mesh.vertices = screenLeafValue.Vertices;
            mesh.triangles = screenLeafValue.Triangles;
            mesh.uv = screenLeafValue.UVS;
            mesh.normals = screenLeafValue.Normals;

            meshFilter.mesh = mesh;

            MeshCollider meshCollider = screenLeaf.GetComponent<MeshCollider>();
            if (meshCollider == null)
            {
                screenLeaf.AddComponent<MeshCollider>();
            }

            for (int i = 0; i < screenLeafValue.Vertices.Length; i++)
            {
                // The same unchanged copy of local vertices; _vertices4World must be at least as
                // long as Vertices.
                screenLeafValue._vertices4World[i] = screenLeafValue.Vertices[i];
            }

            var frameObject = new GameObject();
            frameObject.transform.SetParent(screenLeaf.transform);
            frameObject.name = "LeafFrame";
            screenLeafValue._frame.AttachObject = frameObject;

            // Bars are built as for each glass pane, but their OwnGameObject is this screen leaf.
            if (screenLeafValue._frame.FrameBarList != null)
            {
                //borderbar 边框条
                screenLeafValue._frame.FrameBarList.ForEach(x =>
                {
                    GameObject obj = Instantiate(_barPrefab) as GameObject;
                    obj.name = x._barPosition.ToString()+"-"+GetGuidHashCode();
                    MeshFilter meshFilterTemp = obj.GetComponent<MeshFilter>();

                    Mesh meshTemp = new Mesh(); //用来保存Filter数据

                    meshTemp.vertices = x.Vertices;
                    meshTemp.triangles = x.Triangles;
                    meshTemp.uv = x.UVS;
                    meshTemp.normals = x.Normals;

                    meshFilterTemp.mesh = meshTemp;

                    MeshCollider meshColliderTemp = obj.GetComponent<MeshCollider>();
                    if (meshColliderTemp == null)
                    {
                        obj.AddComponent<MeshCollider>();
                    }

                    for (int i = 0; i < x.Vertices.Length; i++)
                    {
                        x._vertices4World[i] = x.Vertices[i];
                    }

                    obj.transform.localPosition = x.PosOffset3M;
                    SelfManager selfManager = obj.GetComponent<SelfManager>();
                    selfManager.typeName = x._barPosition.ToString();
                    selfManager.Vertices4World = x._vertices4World;
                    selfManager.Vertices4 = x.Vertices4;
                    selfManager.ptNumber = x.Vertices4World.Length;
                    selfManager.OwnGameObject = screenLeaf;

                    obj.transform.SetParent(frameObject.transform);
                    x.AttachObject = obj;
                });
            }

            // The root has no parent yet, so this offset is its world position, and the SetParent
            // further down keeps it; LeafFrame is then moved to P1M3 with its bars.
            screenLeaf.transform.localPosition = screenLeafValue.PosOffset3M;
            frameObject.transform.position = screenLeafValue.P1M3;

            if (VirtualCCHelper.ParaConfig.LoadLock && screenLeafValue.LockObj == null)
            {
                GameObject obj = Instantiate(_lockPrefab) as GameObject;
                screenLeafValue.LockObj = obj;
                obj.name = "Lock";
                obj.transform.SetParent(frameObject.transform);
                //设置锁的位置
                if (screenLeafValue.LeafOpenWay == LeafOpenWay.OutwardLeft || screenLeafValue.LeafOpenWay == LeafOpenWay.OutwardLeftUp || screenLeafValue.LeafOpenWay == LeafOpenWay.InwardLeft || screenLeafValue.LeafOpenWay == LeafOpenWay.InwardLeftDown)
                {
                    obj.transform.localPosition = screenLeafValue._frame.rightBar.CenterPtM3;
                    obj.transform.localRotation = Quaternion.identity;
                    obj.transform.localScale = new Vector3(-1, 1, 1);
                }
                else if (screenLeafValue.LeafOpenWay == LeafOpenWay.OutwardRight || screenLeafValue.LeafOpenWay == LeafOpenWay.OutwardRightUp || screenLeafValue.LeafOpenWay == LeafOpenWay.InwardRight || screenLeafValue.LeafOpenWay == LeafOpenWay.InwardRightDown)
                {
                    obj.transform.localPosition = screenLeafValue._frame.leftBar.CenterPtM3;
                    obj.transform.localRotation = Quaternion.identity;
                    obj.transform.localScale = Vector3.one;
                }
                else if(screenLeafValue.LeafOpenWay == LeafOpenWay.OutwardUp)
                {
                    // OutwardUp puts the lock on the bottom bar, turned 90 degrees about z.
                    obj.transform.localPosition = screenLeafValue._frame.bottomBar.CenterPtM3;
                    obj.transform.localRotation = Quaternion.Euler(0,0,90);
                    obj.transform.localScale = Vector3.one;
                }
                else if (screenLeafValue.LeafOpenWay == LeafOpenWay.InwardDown)
                {
                    // InwardDown uses the top bar with the same turn, mirrored in x; any way not
                    // listed leaves the lock at its default transform.
                    obj.transform.localPosition = screenLeafValue._frame.topBar.CenterPtM3;
                    obj.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    obj.transform.localScale = new Vector3(-1, 1, 1);
                }
            }

            SelfManager sm = screenLeaf.GetComponent<SelfManager>();
            sm.Vertices4World = screenLeafValue._vertices4World;
            sm.Vertices4 = screenLeafValue.Vertices4;
            sm.ptNumber = screenLeafValue.Vertices4World.Length;
            // Here the link points to the leaf's own object, as the leaf and its selectable object
            // are the same.
            sm.OwnGameObject = screenLeaf;
            //openway
            for (int j = 0; j < screenLeaf.transform.childCount; j++)
            {
                // Only direct children named OpenWay get the mark mesh and its points.
                if (screenLeaf.transform.GetChild(j).gameObject.name == "OpenWay")
                {
                    GameObject opObj = screenLeaf.transform.GetChild(j).gameObject;
                    // The x is kept, and depth is looked up by name, the same as for double-glass
                    // marks.
                    opObj.transform.localPosition = new Vector3(opObj.transform.localPosition.x, opObj.transform.localPosition.y, VirtualCCHelper.GetZValue(opObj.name));
                    MeshFilter opMeshFilter = opObj.GetComponent<MeshFilter>();

                    Mesh mesh1 = new Mesh(); //用来保存Filter数据

                    mesh1.vertices = screenLeafValue.OpenWayFrameVertices;
                    mesh1.triangles = screenLeafValue.OpenWayTriangles;
                    opMeshFilter.mesh = mesh1;

                    SelfManager selfManager = opObj.GetComponent<SelfManager>();
                    selfManager.Vertices4World = screenLeafValue.OpenWayVertices4World;
                    selfManager.Vertices4 = screenLeafValue.OpenWayVertices4;
                    selfManager.ptNumber = screenLeafValue.OpenWayPtLength;
                    // Same threshold as for glass panes: opening-way values below 6 give 0, others
                    // 1.
                    selfManager.FullLine = (int)screenLeafValue.LeafOpenWay<6?0:1;
                }
            }

            // Parenting keeps world pose, so the offset set above stays in world space.
            screenLeaf.transform.SetParent(frame.AttachObject.transform);

            // AttachObject is set before rotation, and unlike the double-glass panes, the rotation
            // uses the model's own Angle.
            screenLeafValue.AttachObject = screenLeaf;
            //打开方式转向
            VirtualCCHelper.SetLeafRotation(screenLeaf, screenLeafValue.LeafOpenWay, screenLeafValue.Angle);

            //生成关系树
            //添加到属性关系树中
            BoTree<int> frameTree = new BoTree<int>();
            // The node is registered first so relation links below can refer to it.
            frameTree.Data = _id;
            VirtualCCHelper.DrawTree.AddNode(frameTree);
            //关系处理
            struTemp.releationlist.ForEach(x =>
            {
                // Relations whose scene object maps to a negative id are skipped.
                int targetID = VirtualCCHelper.GetIDByCCGameObject(x.OwnElement.AttachObject);
                if (targetID >= 0)
                {
                    // A node must exist for each non-negative target id, since its ReleationData
                    // is read directly.
                    var targetTree = VirtualCCHelper.DrawTree.Nodes.Where(item => item.Data == targetID).FirstOrDefault();
                    //判重
                    if (!targetTree.ReleationData.Any(item => item.Data == _id))
                    {
                        // The Data check keeps the same leaf id from being listed twice under one
                        // node.
                        targetTree.ReleationData.Add(frameTree);
                    }
                }
            });

            // Runs after parenting, rotation and tree registration.
            UpdateStactReleation(_id,screenLeaf, screenLeafValue);
        }
    }

    /// <summary>
    /// 添加内外开门
    /// </summary>
    /// <param name="parameter"></param>
    /// <param name="_id"></param>
    private void AddLeafInLeaf(LeafParameter parameter, int _id)
    {
        //替换框关系
        if (parameter.OwnFrame == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            // Same two-step frame resolution by OwnID.
            var virFrame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (virFrame != null)
            {
                parameter.OwnFrame = virFrame;
            }
        }
        if (parameter.OwnFrame.AttachObject == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var virFrame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (virFrame != null)
            {
                parameter.OwnFrame = virFrame;
            }
        }

        GameObject leafInLeaf = null;
        var frame = parameter.OwnFrame;
        LeafInLeaf leafInLeafValue = null;//创建新的两种打开方式门
        // A null result or an element that is not a LeafInLeaf ends the method with nothing built.
        var struTemp = frame.AddLeafInLeaf(parameter.WorldPos);
        if (struTemp != null)
        {
            leafInLeafValue = struTemp.ccBase as LeafInLeaf;
        }

        if (leafInLeafValue != null)
        {
            //bindID
            leafInLeafValue.OwnID = parameter.OwnID;

            // As with the screen leaf, the prefab root carries the mesh, collider and SelfManager.
            leafInLeaf = Instantiate(_leafInLeafPrefab) as GameObject;
            leafInLeaf.name = "LeafInLeaf-" + GetGuidHashCode();

            //扇片
            var meshFilter = leafInLeaf.GetComponent<MeshFilter>();

            Mesh mesh = new Mesh(); //用来保存Filter数据

            mesh.vertices = leafInLeafValue.Vertices;
            mesh.triangles = leafInLeafValue.Triangles;
            mesh.uv = leafInLeafValue.UVS;
            mesh.normals = leafInLeafValue.Normals;

            meshFilter.mesh = mesh;

            MeshCollider meshCollider = leafInLeaf.GetComponent<MeshCollider>();
            if (meshCollider == null)
            {
                leafInLeaf.AddComponent<MeshCollider>();
            }

            for (int i = 0; i < leafInLeafValue.Vertices.Length; i++)
            {
                // Requires _vertices4World to be at least as long as Vertices; values are copied
                // unchanged.
                leafInLeafValue._vertices4World[i] = leafInLeafValue.Vertices[i];
            }

            var frameObject = new GameObject();
            frameObject.transform.SetParent(leafInLeaf.transform);
            frameObject.name = "LeafFrame";
            leafInLeafValue._frame.AttachObject = frameObject;

            // Two bar sets share one LeafFrame: outer bars from _frame named OutFrameBar and inner
            // bars from _childFrame named InFrameBar; typeName still comes from each bar's
            // position.
            if (leafInLeafValue._frame.FrameBarList != null)
            {
                //borderbar 边框条
                //border out
                leafInLeafValue._frame.FrameBarList.ForEach(x =>
                {
                    GameObject obj = Instantiate(_barPrefab) as GameObject;
                    obj.name = "OutFrameBar-" + GetGuidHashCode();
                    MeshFilter meshFilterTemp = obj.GetComponent<MeshFilter>();

                    Mesh meshTemp = new Mesh(); //用来保存Filter数据

                    meshTemp.vertices = x.Vertices;
                    meshTemp.triangles = x.Triangles;
                    meshTemp.uv = x.UVS;
                    meshTemp.normals = x.Normals;

                    meshFilterTemp.mesh = meshTemp;

                    MeshCollider meshColliderTemp = obj.GetComponent<MeshCollider>();
                    if (meshColliderTemp == null)
                    {
                        obj.AddComponent<MeshCollider>();
                    }

                    for (int i = 0; i < x.Vertices.Length; i++)
                    {
                        x._vertices4World[i] = x.Vertices[i];
                    }

                    obj.transform.localPosition = x.PosOffset3M;
                    SelfManager selfManager = obj.GetComponent<SelfManager>();
                    selfManager.typeName = x._barPosition.ToString();
                    selfManager.Vertices4World = x._vertices4World;
                    selfManager.Vertices4 = x.Vertices4;
                    selfManager.ptNumber = x.Vertices4World.Length;
                    selfManager.OwnGameObject = leafInLeaf;

                    obj.transform.SetParent(frameObject.transform);
                    x.AttachObject = obj;
                });
            }
            // _childFrame itself must be non-null, as only its bar list is checked.
            if (leafInLeafValue._childFrame.FrameBarList != null)
            {
                //border in
                leafInLeafValue._childFrame.FrameBarList.ForEach(x =>
                {
                    GameObject obj = Instantiate(_barPrefab) as GameObject;
                    obj.name = "InFrameBar-" + GetGuidHashCode();
                    MeshFilter meshFilterTemp = obj.GetComponent<MeshFilter>();

                    Mesh meshTemp = new Mesh(); //用来保存Filter数据

                    meshTemp.vertices = x.Vertices;
                    meshTemp.triangles = x.Triangles;
                    meshTemp.uv = x.UVS;
                    meshTemp.normals = x.Normals;

                    meshFilterTemp.mesh = meshTemp;

                    MeshCollider meshColliderTemp = obj.GetComponent<MeshCollider>();
                    if (meshColliderTemp == null)
                    {
                        obj.AddComponent<MeshCollider>();
                    }

                    for (int i = 0; i < x.Vertices.Length; i++)
                    {
                        x._vertices4World[i] = x.Vertices[i];
                    }

                    // Inner bars keep their x and y offset but take a fixed z of -0.001 in place
                    // of their own.
                    obj.transform.localPosition = new Vector3(x.PosOffset3M.x, x.PosOffset3M.y, -0.001f);
                    SelfManager selfManager = obj.GetComponent<SelfManager>();
                    selfManager.typeName = x._barPosition.ToString();
                    selfManager.Vertices4World = x._vertices4World;
                    selfManager.Vertices4 = x.Vertices4;
                    selfManager.ptNumber = x.Vertices4World.Length;
                    selfManager.OwnGameObject = leafInLeaf;

                    obj.transform.SetParent(frameObject.transform);
                    x.AttachObject = obj;
                });
            }
            // No lock is built for this kind; only the root offset and LeafFrame placement follow.
            leafInLeaf.transform.localPosition = leafInLeafValue.PosOffset3M;
            frameObject.transform.position = leafInLeafValue.P1M3;

            SelfManager sm = leafInLeaf.GetComponent<SelfManager>();
            sm.Vertices4World = leafInLeafValue._vertices4World;
            sm.Vertices4 = leafInLeafValue.Vertices4;
            sm.ptNumber = leafInLeafValue.Vertices4World.Length;
            // The leaf's SelfManager links to its own object.
            sm.OwnGameObject = leafInLeaf;
            //openway
            for (int j = 0; j < leafInLeaf.transform.childCount; j++)
            {
                // Only direct children named OpenWay get the mark.
                if (leafInLeaf.transform.GetChild(j).gameObject.name == "OpenWay")
                {
                    GameObject opObj = leafInLeaf.transform.GetChild(j).gameObject;
                    // The mark is moved the same way as for the other kinds: x kept, and depth by
                    // name.
                    opObj.transform.localPosition = new Vector3(opObj.transform.localPosition.x, opObj.transform.localPosition.y, VirtualCCHelper.GetZValue(opObj.name));
                    MeshFilter opMeshFilter = opObj.GetComponent<MeshFilter>();

                    Mesh mesh1 = new Mesh(); //用来保存Filter数据

                    mesh1.vertices = leafInLeafValue.OpenWayFrameVertices;
                    mesh1.triangles = leafInLeafValue.OpenWayTriangles;                    
                    opMeshFilter.mesh = mesh1;

                    SelfManager selfManager = opObj.GetComponent<SelfManager>();
                    selfManager.Vertices4World = leafInLeafValue.OpenWayVertices4World;
                    selfManager.Vertices4 = leafInLeafValue.OpenWayVertices4;
                    selfManager.ptNumber = leafInLeafValue.OpenWayPtLength;
                    // Opening-way values below 6 give 0, others 1.
                    selfManager.FullLine = (int)leafInLeafValue.LeafOpenWay < 6 ? 0 : 1;
                }
            }

            // The one-argument SetParent keeps the world pose set above.
            leafInLeaf.transform.SetParent(frame.AttachObject.transform);

            // Rotation uses the model's Angle, after AttachObject is set.
            leafInLeafValue.AttachObject = leafInLeaf;
            //打开方式转向
            VirtualCCHelper.SetLeafRotation(leafInLeaf, leafInLeafValue.LeafOpenWay, leafInLeafValue.Angle);
            //生成关系树
            //添加到属性关系树中
            BoTree<int> frameTree = new BoTree<int>();
            // Registered in the draw tree before relations link to it.
            frameTree.Data = _id;
            VirtualCCHelper.DrawTree.AddNode(frameTree);
            //关系处理
            struTemp.releationlist.ForEach(x =>
            {
                // Negative ids from unmapped scene objects skip the relation.
                int targetID = VirtualCCHelper.GetIDByCCGameObject(x.OwnElement.AttachObject);
                if (targetID >= 0)
                {
                    // A node must exist for each non-negative target id.
                    var targetTree = VirtualCCHelper.DrawTree.Nodes.Where(item => item.Data == targetID).FirstOrDefault();
                    //判重
                    if (!targetTree.ReleationData.Any(item => item.Data == _id))
                    {
                        // Added only when that node has no child with this id.
                        targetTree.ReleationData.Add(frameTree);
                    }
                }
            });

            // Runs last, with the object parented and its node in the tree.
            UpdateStactReleation(_id,leafInLeaf, leafInLeafValue);            
        }
    }

    #endregion

}
