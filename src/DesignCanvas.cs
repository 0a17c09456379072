/*
 * Builds the scene objects for window design elements from command parameters. Awake loads every
 * prefab template from Resources and caches the CCCenterView, so OnAdd must not run before it.
 * OnAdd reads the command type, and for frames and join or corner bars a second type, then hands
 * the parameter and its _id to one builder. The fold-leaf builder finds the owning Frame through
 * VirtualCCHelper.ReleationMap and asks that frame for the leaf model. It then creates a container
 * holding a mesh object for each leaf, plus bar objects for each leaf's frame. Last, it records
 * _id in VirtualCCHelper.DrawTree, links it to related nodes and calls UpdateStactReleation.
 */
using UnityEngine;
using Assets.Scripts.Views;
using Assets.Scripts.Comm;
using System;
using Assets.Scripts.Interface;
using DestMath;
using UnityEngine.UI;
using System.Linq;
using Newtonsoft.Json;
using Assets.Scripts;
using DG.Tweening;
using Vectrosity;
using UnityEngine.Sprites;
using Object = UnityEngine.Object;

/// <summary>
/// 设计信息自动控制器
/// </summary>
internal partial class DesignCanvas : MonoBehaviour
{
    /// <summary>
    /// Prefab templates that are only assigned in Awake and passed to Instantiate by the builder
    /// methods; each stays null until Awake has run.
    /// </summary>
    private Object _frameHDownInfoLabelPrefab;
    private Object _frameVRightInfoLabelPrefab;
    private Object _frameHUpInfoLabelPrefab;
    private Object _frameVLeftInfoLabelPrefab;
    private Object _barPrefab;
    private Object _joinBarPrefab;
    private Object _hUpInfoLabelPrefab;
    private Object _archUpInfoLabelPrefab;
    private Object _hDownInfoLabelPrefab;
    private Object _vRightInfoLabelPrefab;
    private Object _vLeftInfoLabelPrefab;
    private Object _brickWallPrefab;
    private Object _glassPrefab;
    private Object _glassHolePrefab;
    private Object _flyScreenPrefab;
    private Object _glassLeafPrefab;
    private Object _screenLeafPrefab;
    private Object _leafInLeafPrefab;
    private Object _doubleGlassLeafPrefab;
    private Object _doubleScreenLeafPrefab;
    private Object _SashGroupPrefab;
    private Object _GlassSashLeafPrefab;
    private Object _ScreenSashLeafPrefab;
    private Object _cornerPrefab;
    private Object _frameTopHeightInfoLabelPrefab;
    private Object _lockPrefab;
    private Object _wallPrefab;

    /// <summary>
    /// Taken from this same GameObject in Awake; it is null if no CCCenterView component is
    /// attached.
    /// </summary>
    private CCCenterView _ccCenterView;

    // Use this for initialization
    internal void Awake()
    {
        // Resources.Load returns null when no GameObject asset exists at the path, and a later
        // Instantiate of that field then fails.
        _barPrefab = Resources.Load("Prefab/Bar", typeof(GameObject));
        _joinBarPrefab = Resources.Load("Prefab/JoinBar", typeof(GameObject));
        _frameHDownInfoLabelPrefab = Resources.Load("Prefab/FrameHDownInfo", typeof(GameObject));
        _frameVRightInfoLabelPrefab = Resources.Load("Prefab/FrameVRightInfo", typeof(GameObject));
        _frameHUpInfoLabelPrefab = Resources.Load("Prefab/FrameHUpInfo", typeof(GameObject));
        _frameVLeftInfoLabelPrefab = Resources.Load("Prefab/FrameVLeftInfo", typeof(GameObject));
        _frameTopHeightInfoLabelPrefab = Resources.Load("Prefab/FrameTopHeightInfo", typeof(GameObject));
        _hUpInfoLabelPrefab = Resources.Load("Prefab/HUpInfo", typeof(GameObject));
        _archUpInfoLabelPrefab = Resources.Load("Prefab/ArcHUpInfo", typeof(GameObject));
        _hDownInfoLabelPrefab = Resources.Load("Prefab/HDownInfo", typeof(GameObject));
        _vRightInfoLabelPrefab = Resources.Load("Prefab/VRightInfo", typeof(GameObject));
        _vLeftInfoLabelPrefab = Resources.Load("Prefab/VLeftInfo", typeof(GameObject));
        _glassPrefab = Resources.Load("Prefab/Glass", typeof(GameObject));
        _glassHolePrefab = Resources.Load("Prefab/GlassHole", typeof(GameObject));
        _flyScreenPrefab = Resources.Load("Prefab/FlyScreen", typeof(GameObject));
        _wallPrefab= Resources.Load("Prefab/Wall", typeof(GameObject));
        _glassLeafPrefab = Resources.Load("Prefab/GlassLeaf", typeof(GameObject));
        _screenLeafPrefab = Resources.Load("Prefab/ScreenLeaf", typeof(GameObject));
        _leafInLeafPrefab = Resources.Load("Prefab/LeafInLeaf", typeof(GameObject));
        _brickWallPrefab = Resources.Load("Prefab/BrickWall", typeof(GameObject));
        _doubleGlassLeafPrefab = Resources.Load("Prefab/DoubleGlassLeaf", typeof(GameObject));
        _doubleScreenLeafPrefab = Resources.Load("Prefab/DoubleScreenLeaf", typeof(GameObject));
        _GlassSashLeafPrefab = Resources.Load("Prefab/GlassSashLeaf", typeof(GameObject));
        _ScreenSashLeafPrefab = Resources.Load("Prefab/ScreenSashLeaf", typeof(GameObject));
        _SashGroupPrefab = Resources.Load("Prefab/GlassSashGroup", typeof(GameObject));
        _cornerPrefab = Resources.Load("Prefab/CornerInfo", typeof(GameObject));
        _lockPrefab = Resources.Load("Prefab/LockGroup/Lock", typeof(GameObject));

        // Cached once here rather than looked up on every command.
        _ccCenterView = GetComponent<CCCenterView>();
    }

    /// <summary>
    /// The casts below assume the runtime type of paramterObj matches its type field; a mismatch
    /// throws InvalidCastException. A command type with no matching branch creates nothing.
    /// </summary>
    public void OnAdd(BaseParameter paramterObj, int _id)
    {
        if (paramterObj.type == CommandType.Create_Frame)
        {
            var frameParameter = (FrameParameter)paramterObj;
            // Frame types without their own branch, and FrameType.Normal itself, both go to
            // AddFrameNormal.
            if (frameParameter.FrameType == FrameType.Normal)
            {
                AddFrameNormal(frameParameter,  _id);
            }
            else if (frameParameter.FrameType == FrameType.UnfilledCorner)
            {
                AddFrameUnfilledCorner(frameParameter,  _id);
            }
            else if (frameParameter.FrameType == FrameType.BevelEdgeWindow)
            {
                AddFrameBEW(frameParameter,  _id);
            }
            else if (frameParameter.FrameType == FrameType.TriangleRoof)
            {
                AddFrameTR(frameParameter,  _id);
            }
            else if (frameParameter.FrameType == FrameType.SeparationArc)
            {
                AddFrameSA(frameParameter,  _id);
            }
            else if (frameParameter.FrameType == FrameType.ConjoinedArc)
            {
                AddFrameCA(frameParameter,  _id);
            }
            else if (frameParameter.FrameType == FrameType.ConjoinedArcSecond)
            {
                AddFrameCAS(frameParameter,  _id);
            }
            else if (frameParameter.FrameType == FrameType.ArcFrame)
            {
                AddFrameA(frameParameter,  _id);
            }
            else if (frameParameter.FrameType == FrameType.TriangleFrame)
            {
                AddFrameTF(frameParameter,  _id);
            }
            else
            {
                AddFrameNormal(frameParameter,  _id);
            }
        }
        else if (paramterObj.type == CommandType.Create_HBar)
        {
            // Horizontal and vertical bar commands share AddBar with the same cast.
            var barParameter = (BarParameter)paramterObj;
            AddBar(barParameter,  _id);
        }
        else if (paramterObj.type == CommandType.Create_VBar)
        {
            var barParameter = (BarParameter)paramterObj;
            AddBar(barParameter,  _id);
        }
        else if (paramterObj.type == CommandType.Create_Glass)
        {
            var glassParameter = (GlassParameter)paramterObj;
            AddGlass(glassParameter,  _id);
        }
        else if (paramterObj.type == CommandType.Create_FlyScreen)
        {
            var flyScreenParameter = (FlyScreenParameter)paramterObj;
            AddFlyScreen(flyScreenParameter,  _id);
        }
        else if (paramterObj.type == CommandType.Create_GlassLeaf)
        {
            var leafParameter = (LeafParameter)paramterObj;
            AddGlassLeaf(leafParameter,  _id);
        }
        else if (paramterObj.type == CommandType.Create_ScreenLeaf)
        {
            var leafParameter = (LeafParameter)paramterObj;
            AddScreenLeaf(leafParameter,  _id);
        }
        else if (paramterObj.type == CommandType.Create_SecurityFrame)
        {
            var securityParameter = (SecurityParameter)paramterObj;
            AddSecurityFrame(securityParameter,  _id);
        }
        else if (paramterObj.type == CommandType.Create_LeafInLeaf)
        {
            var leafParameter = (LeafParameter)paramterObj;
            AddLeafInLeaf(leafParameter,  _id);
        }
        else if (paramterObj.type == CommandType.Create_DoubleGlassLeaf)
        {
            var doubleLeafParameter = (DoubleLeafParameter)paramterObj;
            AddDoubleGlassLeaf(doubleLeafParameter,  _id);
        }
        else if (paramterObj.type == CommandType.Create_DoubleScreenLeaf)
        {
            var doubleLeafParameter = (DoubleLeafParameter)paramterObj;
            AddDoubleScreenLeaf(doubleLeafParameter,  _id);
        }
        else if (paramterObj.type == CommandType.Create_GlassSashs)
        {
            var sashParameter = (SashParameter)paramterObj;
            AddGlassSashs(sashParameter, _id);
        }
        else if (paramterObj.type == CommandType.Create_ScreenSashs)
        {
            var sashParameter = (SashParameter)paramterObj;
            AddScreenSashs(sashParameter, _id);
        }
        else if (paramterObj.type == CommandType.Create_FoldLeaf)
        {
            var foldLeafParameter = (FoldLeafParameter)paramterObj;
            AddGlassFoldLeaf(foldLeafParameter, _id);
        }
        else if (paramterObj.type == CommandType.Create_JoinBar)
        {
            var joinBarParameter = (JoinBarParameter)paramterObj;
            // A join type other than these three creates nothing.
            if (joinBarParameter.FrameJoinType == FrameJoinType.SeparationWithJoin)
            {
                AddJoinBarSWJ(joinBarParameter, _id);
            }
            else if (joinBarParameter.FrameJoinType == FrameJoinType.SeparationWithOutJoin)
            {
                AddJoinBarSWOJ(joinBarParameter, _id);
            }
            else if (joinBarParameter.FrameJoinType == FrameJoinType.MiddleInFrame)
            {
                AddJoinBarMID(joinBarParameter, _id);
            }
        }
        else if (paramterObj.type == CommandType.Create_CornerBar)
        {
            var cornerBarParameter = (CornerBarParameter)paramterObj;
            // Only these two corner join types are handled; any other value creates nothing.
            if (cornerBarParameter.FrameJoinType == FrameJoinType.WithOutFrameCorner)
            {
                AddJoinBarWOFC(cornerBarParameter, _id);
            }
            else if (cornerBarParameter.FrameJoinType == FrameJoinType.WithFrameCorner)
            {
                AddJoinBarWFC(cornerBarParameter, _id);
            }
        }
        else if (paramterObj.type == CommandType.Create_Wall)
        {
            var wallParameter= (WallParameter)paramterObj;
            AddWall(wallParameter, _id);
        }
    }

    /// <summary>
    /// 玻璃折叠门
    /// </summary>
    /// <param name="parameter"></param>
    /// <param name="_id"></param>
    private void AddGlassFoldLeaf(FoldLeafParameter parameter, int _id)
    {
        // When the parameter has no frame object, it is looked up by OwnID. If the map entry is
        // not a Frame, `as` yields null and OwnFrame is left unchanged.
        if (parameter.OwnFrame == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var newFrameOwn = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (newFrameOwn != null)
            {
                parameter.OwnFrame = newFrameOwn;
            }
        }

        // This runs a second lookup when the frame exists but has no scene object yet. OwnFrame
        // must be non-null by this point, because reading AttachObject on null throws.
        if (parameter.OwnFrame.AttachObject == null &&
            VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var newFrameOwn = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (newFrameOwn != null)
            {
                parameter.OwnFrame = newFrameOwn;
            }
        }

        GameObject FoldLeafObject = null;
        var frame = parameter.OwnFrame;

        FoldLeaf foldLeaf = null;
        // The model creates the fold leaf at the given world position. If it returns null, or its
        // ccBase is not a FoldLeaf, nothing is built and no DrawTree node is added.
        CCBaseStruct ccBase = frame.AddFoldLeaf(parameter.WorldPos);
        if (ccBase != null)
        {
            foldLeaf = ccBase.ccBase as FoldLeaf;
        }

        if (foldLeaf != null)
        {
            foldLeaf.OwnID = parameter.OwnID;
            // An empty container that groups all leaves of this fold leaf; the model keeps it as
            // its AttachObject.
            FoldLeafObject = new GameObject();
            FoldLeafObject.transform.localPosition = Vector3.zero;
            FoldLeafObject.name = "FoldLeaf" + "-" + GetGuidHashCode();
            foldLeaf.AttachObject = FoldLeafObject;

            // Each leaf in the model gets its own instance of the glass-leaf prefab, parented to
            // the container.
            for (int i = 0; i < foldLeaf._leafElementList.Count; i++)
            {
                Leaf leaf = foldLeaf._leafElementList[i];
                GameObject leafObject = Instantiate(_glassLeafPrefab) as GameObject;
                leafObject.transform.SetParent(FoldLeafObject.transform);

                leaf.AttachObject = leafObject;

                MeshFilter meshFilter = leafObject.GetComponent<MeshFilter>();

                // The mesh is built straight from the leaf's own vertex, triangle, UV and normal
                // arrays.
                Mesh mesh = new Mesh
                {
                    vertices = leaf.Vertices,
                    triangles = leaf.Triangles,
                    uv = leaf.UVS,
                    normals = leaf.Normals
                };
                meshFilter.mesh = mesh;

                MeshCollider meshCollider = leafObject.GetComponent<MeshCollider>();
                // A collider is added only when the prefab has none; an existing one is left
                // untouched.
                if (meshCollider == null)
                {
                    leafObject.AddComponent<MeshCollider>();
                }

                // Local vertices are copied element by element into the existing _vertices4World
                // array, so SelfManager later holds that same array. It must be at least as long
                // as Vertices.
                for (int j = 0; j < leaf.Vertices.Length; j++)
                {
                    leaf._vertices4World[j] = leaf.Vertices[j];
                }

                // A holder for the leaf's frame bars, placed under the leaf object.
                var leafFrameObject = new GameObject();
                leafFrameObject.transform.SetParent(leafObject.transform);
                leafFrameObject.name = "LeafFrame";

                leaf._frame.AttachObject = leafFrameObject;
                if (leaf._frame.FrameBarList != null)
                {
                    // Each bar of the leaf frame gets a bar-prefab instance named after its
                    // _barPosition.
                    leaf._frame.FrameBarList.ForEach((Bar x) =>
                    {
                        GameObject item = Instantiate(_barPrefab) as GameObject;
                        item.name = x._barPosition.ToString();
                        MeshFilter itemMesh = item.GetComponent<MeshFilter>();
                        Mesh itemMeshData = new Mesh
                        {
                            vertices = x.Vertices,
                            triangles = x.Triangles,
                            uv = x.UVS,
                            normals = x.Normals
                        };
                        itemMesh.mesh = itemMeshData;

                        MeshCollider itemMeshCollider = item.GetComponent<MeshCollider>();
                        if (itemMeshCollider == null)
                        {
                            item.AddComponent<MeshCollider>();
                        }

                        for (int k = 0; k < x.Vertices.Length; k++)
                        {
                            x._vertices4World[k] = x.Vertices[k];
                        }

                        // The bar is not parented yet, so this local position acts as a world
                        // position. SetParent below keeps world position by default, so the offset
                        // survives the reparenting.
                        item.transform.localPosition = x.PosOffset3M;

                        // The bar prefab must carry SelfManager, or the assignments below throw.
                        SelfManager itemManager = item.GetComponent<SelfManager>();
                            itemManager.typeName = x._barPosition.ToString();
                        itemManager.Vertices4World = x._vertices4World;
                        itemManager.Vertices4 = x.Vertices4;
                        // The point count comes from the Vertices4World property, while the array
                        // stored above is the _vertices4World field.
                        itemManager.ptNumber = x.Vertices4World.Length;
                        // Each bar records the fold-leaf container, not its own leaf, as its owner
                        // object.
                        itemManager.OwnGameObject = FoldLeafObject;
                        item.transform.SetParent(leafFrameObject.transform);
                        x.AttachObject = item;
                    });
                }

                // The leaf is already parented to the container, so PosOffset3M is relative to the
                // container.
                leafObject.transform.localPosition = leaf.PosOffset3M;

                // The frame holder is placed in world space at P1M3, not relative to the leaf.
                leafFrameObject.transform.position = leaf.P1M3;

                // The leaf prefab must carry SelfManager, with the same data as the bars but for
                // the leaf outline.
                SelfManager leafManager = leafObject.GetComponent<SelfManager>();
                leafManager.Vertices4World = leaf._vertices4World;
                leafManager.Vertices4 = leaf.Vertices4;
                leafManager.ptNumber = leaf.Vertices4World.Length;
                leafManager.OwnGameObject = FoldLeafObject;

                // Every child named "OpenWay" gets the opening-direction mesh of this leaf.
                for (int j = 0; j < leafObject.transform.childCount; j++)
                {
                    if (leafObject.transform.GetChild(j).gameObject.name == "OpenWay")
                    {
                        GameObject item = leafObject.transform.GetChild(j).gameObject;
                        // The old local z moves into x, y is kept, and z is taken from GetZValue
                        // for the child's name.
                        item.transform.localPosition = new Vector3(item.transform.localPosition.z,
                            item.transform.localPosition.y, 
                            VirtualCCHelper.GetZValue(item.name));

                        MeshFilter itemMesh = item.GetComponent<MeshFilter>();
                        // This mesh only has vertices and triangles; no UVs or normals are set.
                        Mesh itemMeshData = new Mesh
                        {
                            vertices = leaf.OpenWayFrameVertices,
                            triangles = leaf.OpenWayTriangles,

                        };
                        itemMesh.mesh = itemMeshData;

                        SelfManager itemManager = item.GetComponent<SelfManager>();
                        itemManager.Vertices4World = leaf.OpenWayVertices4World;
                        itemManager.Vertices4 = leaf.OpenWayVertices4;
                        itemManager.ptNumber = leaf.OpenWayPtLength;
                        // LeafOpenWay values below 6 give FullLine 0, others 1; for example 5
                        // gives 0 and 6 gives 1.
                        itemManager.FullLine = (int)leaf.LeafOpenWay < 6 ? 0 : 1;
                    }
                }
            }

            // The container is placed under the frame's scene object, which must exist here.
            FoldLeafObject.transform.SetParent(frame.AttachObject.transform);

            // A tree node keyed by _id is added for this fold leaf. Related elements point at it
            // through their ReleationData lists.
            var frameTree = new BoTree<int>();
            frameTree.Data = _id;
            VirtualCCHelper.DrawTree.AddNode(frameTree);

            // For each relation, the scene object of the related element is mapped back to its ID,
            // and a negative ID skips it. If no DrawTree node has that ID, FirstOrDefault returns
            // null and the next access throws.
            ccBase.releationlist.ForEach(x =>
            {
                int targetID = VirtualCCHelper.GetIDByCCGameObject(x.OwnElement.AttachObject);
                if (targetID >= 0)
                {
                    var overFrame = VirtualCCHelper.DrawTree.Nodes.Where(item => item.Data == targetID).
                        FirstOrDefault();
                    // The Any check stops a duplicate link when the related node already
                    // references _id.
                    if (!overFrame.ReleationData.Any(item => item.Data == _id))
                    {
                        overFrame.ReleationData.Add(frameTree);
                    }
                }
            });
            // This runs only after the container, its children and the tree links all exist.
            UpdateStactReleation(_id, FoldLeafObject, foldLeaf);
        }
    }
    /// <summary>
    /// Returns a numeric text taken from the hash of a fresh GUID string, used as a name suffix.
    /// Different GUIDs can give the same hash. If the hash is int.MinValue, Math.Abs throws
    /// OverflowException.
    /// </summary>
    string GetGuidHashCode()
    {
        return Math.Abs(Guid.NewGuid().ToString().GetHashCode()).ToString();
    }
}
