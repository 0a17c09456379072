/*
 * Builds the scene objects for two frame kinds, FrameBEW and FrameTR, on the drawing canvas. Each
 * Add method first constructs the frame model with Straight45 bar joins and calls CalFrame, and
 * only then reads the model's bars, dimension labels and brick wall. UpdateBoTreeAndPos records
 * the frame's id in VirtualCCHelper.DrawTree, links it under the node it depends on and chooses
 * its scene parent. The frame is then added to the FrameList of the corner group or join bar it
 * depends on. Every bar, label and wall object is created under one container object and linked
 * back to its model through AttachObject. Finally the facing vertical labels of the frame and its
 * parent frame are hidden, and UpdateStactReleation runs last.
 */
using Assets.Scripts.Comm;
using System.Linq;
using UnityEngine;

/// <summary>
/// 图纸板
/// </summary>
partial class DesignCanvas : MonoBehaviour
{
    /// <summary>
    /// 更新树和位置
    /// </summary>
    /// <param name="frameParameter"></param>
    /// <param name="_id"></param>
    private void UpdateBoTreeAndPos(FrameParameter frameParameter, int _id,GameObject frameObject)
    {
        #region 先添加到 DrawTree
        // One node is created per call, and this same node instance is added to DrawTree.Nodes
        // and, for a dependent frame, to the parent's ReleationData, so both places refer to one
        // object.
        BoTree<int> bdTree = new BoTree<int>();
        bdTree.Data = _id;
        VirtualCCHelper.DrawTree.AddNode(bdTree);
        #endregion

        #region 父子关系，初始化Frame父子关系，Frame的位置
        // A DependOnID below zero marks a root frame, which is placed directly under the canvas in
        // the else branch.
        if (frameParameter.DependOnID >= 0)
        {
            #region Frame依赖关系
            int targetID = frameParameter.DependOnID;
            if (targetID >= 0)
            {
                // The parent's node must already be in DrawTree.Nodes, so a frame must be created
                // after the frame or part it depends on; otherwise FirstOrDefault yields null and
                // RootItem cannot be used.
                BoTree<int> RootItem = VirtualCCHelper.DrawTree.Nodes.Where(item => item.Data == targetID).FirstOrDefault();
                // The Any check keeps the same id from being listed twice under one parent if this
                // method runs again for that id.
                if (!RootItem.ReleationData.Any(item => item.Data == _id))
                {
                    RootItem.ReleationData.Add(bdTree);
                }
            }
            #endregion

            // For the two corner join types, the frame goes under the dependency object's child
            // named "SideCorner"; Transform.Find with a plain name searches only direct children,
            // so the dependency's object must have that child.
            if (frameParameter.FrmJoinType == FrameJoinType.WithOutFrameCorner || frameParameter.FrmJoinType == FrameJoinType.WithFrameCorner)
            {
                GameObject tagetObject = VirtualCCHelper.GetCCGameObjectByID(frameParameter.DependOnID);
                Transform sideCorner = tagetObject.transform.Find("SideCorner");
                frameObject.transform.SetParent(sideCorner.transform);
            }
            else if (frameParameter.FrmJoinType == FrameJoinType.SeparationWithJoin || frameParameter.FrmJoinType == FrameJoinType.MiddleInFrame || frameParameter.FrmJoinType == FrameJoinType.SeparationWithOutJoin)
            {
                // For the separation and middle join types, the frame is parented directly to the
                // dependency's object; for any other join type no parent is set and the object
                // stays at the scene root.
                GameObject tagetObject = VirtualCCHelper.GetCCGameObjectByID(frameParameter.DependOnID);
                frameObject.transform.SetParent(tagetObject.transform);
            }
            else
            {

            }
        }
        else  //当是根节点时
        {
            // SetParent with one argument keeps the world transform, so the new object, created at
            // the world origin, keeps an identity world transform in every branch here.
            frameObject.transform.SetParent(this.transform);
        }
        #endregion
    }

    /// <summary>
    /// 添加K节点Frame
    /// </summary>
    /// <param name="frameParameter"></param>
    private void AddFrameBEW(FrameParameter frameParameter, int _id)
    {
        // The later steps read FrameBarList, the info labels and brickWall only after CalFrame has
        // run, so this call must stay ahead of them.
        FrameBEW frame = new FrameBEW(frameParameter, BarJoinType.Straight45);
        frame.CalFrame();

        // This empty object becomes the container for every bar, label and brick wall object built
        // below, and is handed to UpdateStactReleation at the end.
        GameObject frameObject = new GameObject();

        #region 添加扁片 + 更新树位置
        // Parenting happens before any child is added, so each later SetParent under frameObject
        // places children beneath an object already placed in the hierarchy.
        UpdateBoTreeAndPos(frameParameter, _id,frameObject);
        #endregion

        #region 初始化 Frame 父子关系
        // parentFrame2 stays null for root frames and for join types not listed below, and then
        // the display step at the end changes only this frame.
        Frame parentFrame2 = null;
        if (frameParameter.DependOnID >= 0)
        {
            if (frameParameter.FrmJoinType == FrameJoinType.WithOutFrameCorner || frameParameter.FrmJoinType == FrameJoinType.WithFrameCorner)
            {
                // The `as` cast gives null when the dependency object is not a CornerBarGroup, so
                // the corner join types require the dependency id to name a corner group.
                CornerBarGroup cornerBarGroup = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as CornerBarGroup;

                #region 框架
                // Registering the frame in the group's FrameList lets the group reach the frames
                // that hang on it.
                cornerBarGroup.FrameList.Add(frame);
                #endregion
                // The group's ParentFrame is kept so that its vertical label can be hidden in the
                // display step at the end.
                parentFrame2 = cornerBarGroup.ParentFrame;
            }
            else if (frameParameter.FrmJoinType == FrameJoinType.SeparationWithJoin || frameParameter.FrmJoinType == FrameJoinType.MiddleInFrame || frameParameter.FrmJoinType == FrameJoinType.SeparationWithOutJoin)
            {
                // The separation and middle join types require the dependency id to name a
                // JoinBar; otherwise the cast gives null.
                JoinBar joinBar = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as JoinBar;

                #region 框架
                joinBar.FrameList.Add(frame);
                #endregion
                parentFrame2 = joinBar.ParentFrame;
            }
            else
            {

            }
        }
        else   //当是根节点时
        {

        }
        
        #endregion

		#region Frame显示钢片
        // AttachObject links the model to its scene container, just as each bar and label gets its
        // own AttachObject below.
        frameObject.name = "FrameBEW";
        frame.AttachObject = frameObject;

        #region BarList
        if (frame.FrameBarList != null)
        {
            // For each bar a prefab copy gets a new mesh built from the bar's arrays, a collider,
            // its vertex copy, its SelfManager wiring and finally its parent.
            frame.FrameBarList.ForEach(x =>
            {
                GameObject barObject = Instantiate(this._barPrefab) as GameObject;
                // The name is the bar position followed by a suffix from GetGuidHashCode.
                barObject.name = x._barPosition.ToString() + "-" + GetGuidHashCode();
                MeshFilter barMeshFilter = barObject.GetComponent<MeshFilter>();

                // A new Mesh is built per bar from the bar's vertex, triangle, UV and normal
                // arrays.
                Mesh barMesh = new Mesh();
                barMesh.vertices = x.Vertices;
                barMesh.triangles = x.Triangles;
                barMesh.uv = x.UVS;
                barMesh.normals = x.Normals;
                barMeshFilter.mesh = barMesh;
                // A MeshCollider is added only when the prefab does not already carry one.
                MeshCollider meshCollert=barObject.GetComponent<MeshCollider>();
                if (meshCollert==null) 
                {
                    barObject.AddComponent<MeshCollider>();
                }
                // Vertices are copied element by element into the existing _vertices4World array
                // instead of replacing it, so that array must be at least as long as Vertices; for
                // four vertices, indices 0 to 3 are written.
                for (int j1 = 0; j1 < x.Vertices.Length; j1++)
                {
                    x._vertices4World[j1] = x.Vertices[j1];
                }
                // The bar has no parent yet, so this value is also its world position; because
                // frameObject keeps an identity world transform, the bar still sits at PosOffset3M
                // relative to frameObject after SetParent below.
                barObject.transform.localPosition = x.PosOffset3M;

                #region MeshFilter变化时更新顶点
                // The bar prefab must carry a SelfManager; it receives the owning frame object,
                // the position name, both vertex arrays and the point count taken from
                // Vertices4World.
                SelfManager manager = barObject.GetComponent<SelfManager>();
                manager.OwnGameObject = frameObject;
                manager.typeName = x._barPosition.ToString();
                manager.Vertices4World = x._vertices4World;
                manager.Vertices4 = x.Vertices4;
                manager.ptNumber = x.Vertices4World.Length;
                #endregion
                // Parenting comes after the position is set, and SetParent keeps the world
                // position, which with an identity parent leaves the offset unchanged.
                barObject.transform.SetParent(frameObject.transform);
                x.AttachObject = barObject;
            });
        }
        #endregion

        #region 水平下标尺
        // The bottom horizontal label prefab is matched by child name: "LLine" and "RLine" take
        // their line points, "CValue" is moved and shows the width, and any other child, or a
        // child without the expected component, is left unchanged.
        if (frame.hDownInfoLabel != null)
        {
            GameObject frameHDownInfoLabelObject = Instantiate(this._frameHDownInfoLabelPrefab) as GameObject;
            frameHDownInfoLabelObject.name = "FrameHDown" + frame.hDownInfoLabel._infoDir.ToString();
            frameHDownInfoLabelObject.transform.SetParent(frameObject.transform);
            for (int i = 0; i < frameHDownInfoLabelObject.transform.childCount; i++)
            {

                if (frameHDownInfoLabelObject.transform.GetChild(i).name == "LLine")
                {
                    LineRenderer lLine = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lLine != null)
                    {
                        lLine.SetPositions(frame.hDownInfoLabel.LLineArray);
                    }
                }
                else if (frameHDownInfoLabelObject.transform.GetChild(i).name == "RLine")
                {
                    LineRenderer rLine = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (rLine != null)
                    {
                        rLine.SetPositions(frame.hDownInfoLabel.RLineArray);
                    }
                }
                else if (frameHDownInfoLabelObject.transform.GetChild(i).name == "CValue")
                {
                    // The value is placed with the world position, set after parenting, so the
                    // text lands exactly at CenterPos whatever the parent's transform.
                    frameHDownInfoLabelObject.transform.GetChild(i).transform.position = frame.hDownInfoLabel.CenterPos;
                    TextMesh value = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<TextMesh>();
                    if (value != null)
                    {
                        VirtualCCHelper.UpdateTextSize(value, frame.hDownInfoLabel._infoType);
                        // Width is rounded by RoundMM and formatted with the MMAccuracy format
                        // string; the vertical labels use HeightMM instead.
                        float tpMM = VirtualCCHelper.RoundMM(frame.WidthMM);
                        value.text = tpMM.ToString(VirtualCCHelper.MMAccuracy);
                    }

                }
                else
                {

                }
            }
            // The label model keeps a link to its scene object.
            frame.hDownInfoLabel.AttachObject = frameHDownInfoLabelObject;
        }
        #endregion

        #region 水平上标尺
        // The top horizontal label follows the same child-name matching as the bottom one and also
        // displays the frame width.
        if (frame.hUpInfoLabel != null)
        {
            GameObject frameHDownInfoLabelObject = Instantiate(this._frameHUpInfoLabelPrefab) as GameObject;
            // Concatenating _infoDir without ToString gives the same text as the explicit ToString
            // used for the other labels.
            frameHDownInfoLabelObject.name = "FrameHUp" + frame.hUpInfoLabel._infoDir;
            frameHDownInfoLabelObject.transform.SetParent(frameObject.transform);
            for (int i = 0; i < frameHDownInfoLabelObject.transform.childCount; i++)
            {

                if (frameHDownInfoLabelObject.transform.GetChild(i).name == "LLine")
                {
                    LineRenderer lLine = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lLine != null)
                    {
                        lLine.SetPositions(frame.hUpInfoLabel.LLineArray);
                    }
                }
                else if (frameHDownInfoLabelObject.transform.GetChild(i).name == "RLine")
                {
                    LineRenderer rLine = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (rLine != null)
                    {
                        rLine.SetPositions(frame.hUpInfoLabel.RLineArray);
                    }
                }
                else if (frameHDownInfoLabelObject.transform.GetChild(i).name == "CValue")
                {
                    frameHDownInfoLabelObject.transform.GetChild(i).transform.position = frame.hUpInfoLabel.CenterPos;
                    TextMesh value = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<TextMesh>();
                    if (value != null)
                    {
                        VirtualCCHelper.UpdateTextSize(value, frame.hUpInfoLabel._infoType);
                        float tpMM = VirtualCCHelper.RoundMM(frame.WidthMM);
                        value.text = tpMM.ToString(VirtualCCHelper.MMAccuracy);
                    }

                }
                else
                {

                }
            }
            frame.hUpInfoLabel.AttachObject = frameHDownInfoLabelObject;
        }
        #endregion

        #region 垂直右标尺
        // Vertical labels use child names "TLine" and "BLine" for their two line parts instead of
        // "LLine" and "RLine".
        if (frame.vRightInfoLabel != null)
        {
            GameObject frameHDownInfoLabelObject = Instantiate(this._frameVRightInfoLabelPrefab) as GameObject;
            frameHDownInfoLabelObject.name = "FrameVRight" + frame.vRightInfoLabel._infoDir.ToString();
            frameHDownInfoLabelObject.transform.SetParent(frameObject.transform);
            for (int i = 0; i < frameHDownInfoLabelObject.transform.childCount; i++)
            {
                if (frameHDownInfoLabelObject.transform.GetChild(i).name == "TLine")
                {
                    LineRenderer TLine = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (TLine != null)
                    {
                        TLine.SetPositions(frame.vRightInfoLabel.TLineArray);
                    }
                }
                else if (frameHDownInfoLabelObject.transform.GetChild(i).name == "BLine")
                {
                    LineRenderer BLine = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (BLine != null)
                    {
                        BLine.SetPositions(frame.vRightInfoLabel.BLineArray);
                    }
                }
                else if (frameHDownInfoLabelObject.transform.GetChild(i).name == "CValue")
                {
                    frameHDownInfoLabelObject.transform.GetChild(i).transform.position = frame.vRightInfoLabel.CenterPos;
                    TextMesh value = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<TextMesh>();
                    if (value != null)
                    {
                        VirtualCCHelper.UpdateTextSize(value, frame.vRightInfoLabel._infoType);
                        // Vertical labels show the frame height rather than its width.
                        float tpMM = VirtualCCHelper.RoundMM(frame.HeightMM);
                        value.text = tpMM.ToString(VirtualCCHelper.MMAccuracy);
                    }

                }
                else
                {
                }
            }
            frame.vRightInfoLabel.AttachObject = frameHDownInfoLabelObject;
        }
        #endregion

        #region 垂直左标尺
        // The left vertical label mirrors the right one, with its own prefab and the same height
        // value.
        if (frame.vLeftInfoLabel != null)
        {
            GameObject frameHDownInfoLabelObject = Instantiate(this._frameVLeftInfoLabelPrefab) as GameObject;
            frameHDownInfoLabelObject.name = "FrameVLeft" + frame.vLeftInfoLabel._infoDir.ToString();
            frameHDownInfoLabelObject.transform.SetParent(frameObject.transform);
            for (int i = 0; i < frameHDownInfoLabelObject.transform.childCount; i++)
            {
                if (frameHDownInfoLabelObject.transform.GetChild(i).name == "TLine")
                {
                    LineRenderer TLine = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (TLine != null)
                    {
                        TLine.SetPositions(frame.vLeftInfoLabel.TLineArray);
                    }
                }

                else if (frameHDownInfoLabelObject.transform.GetChild(i).name == "BLine")
                {
                    LineRenderer BLine = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (BLine != null)
                    {
                        BLine.SetPositions(frame.vLeftInfoLabel.BLineArray);
                    }
                }
                else if (frameHDownInfoLabelObject.transform.GetChild(i).name == "CValue")
                {
                    frameHDownInfoLabelObject.transform.GetChild(i).transform.position = frame.vLeftInfoLabel.CenterPos;
                    TextMesh value = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<TextMesh>();
                    if (value != null)
                    {
                        VirtualCCHelper.UpdateTextSize(value, frame.vLeftInfoLabel._infoType);
                        float tpMM = VirtualCCHelper.RoundMM(frame.HeightMM);
                        value.text = tpMM.ToString(VirtualCCHelper.MMAccuracy);
                    }

                }
                else
                {

                }
            }
            frame.vLeftInfoLabel.AttachObject = frameHDownInfoLabelObject;
        }
        #endregion
        #endregion
        #region 砖墙
        // The brick wall gets one prefab copy with a mesh from its vertex, triangle and UV arrays;
        // no collider is added for it here.
        if (frame.brickWall != null)
        {

            GameObject brickWallObject = Instantiate(this._brickWallPrefab) as GameObject;
            brickWallObject.name = "BrickWall";
            brickWallObject.transform.SetParent(frameObject.transform);

            MeshFilter brickWallMeshFilter = brickWallObject.GetComponent<MeshFilter>();
            Mesh brickWallMesh = new Mesh();
            brickWallMesh.vertices = frame.brickWall.Vertices;
            brickWallMesh.triangles = frame.brickWall.Triangles;
            brickWallMesh.uv = frame.brickWall.UVS;
            brickWallMeshFilter.mesh = brickWallMesh;
            for (int j1 = 0; j1 < frame.brickWall.Vertices.Length; j1++)
            {
                // Same in-place copy as for bars, so _vertices4World must be at least as long as
                // Vertices.
                frame.brickWall._vertices4World[j1] = frame.brickWall.Vertices[j1];
            }
            // Set after parenting, so the wall sits at frameObject's own origin.
            brickWallObject.transform.localPosition = Vector3.zero;

            // The brick wall prefab must carry a SelfManager; it gets the vertex arrays, point
            // count and owning frame object like the bars do.
            SelfManager brickWallManager = brickWallObject.GetComponent<SelfManager>();
            brickWallManager.Vertices4World = frame.brickWall._vertices4World;
            brickWallManager.Vertices4 = frame.brickWall.Vertices4;
            brickWallManager.ptNumber = frame.brickWall.Vertices4World.Length;
            brickWallManager.OwnGameObject = frameObject;
            frame.brickWall.AttachObject = brickWallObject;
        }
        #endregion

        #region 显示处理
        // For a Left join this frame hides its right vertical label and the parent hides its left
        // one; for a Right join the sides swap, and other join positions hide nothing and call no
        // UpdateInfo.
        if (frameParameter.FrmJoinPos == FrameJoinPos.Left)
        {
            frame.vRightShow = false;
            // UpdateInfo runs after the flag change, so the new visibility is applied to the
            // frame.
            frame.UpdateInfo();

            // Root frames and unlisted join types have no parent frame, so only this frame is
            // changed.
            if (parentFrame2 != null)
            {
                parentFrame2.vLeftShow = false;
                parentFrame2.UpdateInfo();
            }
        }
        else if (frameParameter.FrmJoinPos == FrameJoinPos.Right)
        {
            frame.vLeftShow = false;
            frame.UpdateInfo();

            if (parentFrame2 != null)
            {
                parentFrame2.vRightShow = false;
                parentFrame2.UpdateInfo();
            }
        }
        #endregion

        // Called last, once the frame object and all of its children are built and attached.
        UpdateStactReleation(_id, frameObject, frame);
    }

    /// <summary>
    /// 宿舍窗台
    /// </summary>
    /// <param name="frameParameter"></param>
    private void AddFrameTR(FrameParameter frameParameter, int _id)
    {
        // FrameTR goes through the same build order as FrameBEW: construct with Straight45,
        // CalFrame, container object, tree and parent registration, then its scene children.
        FrameTR frame = new FrameTR(frameParameter, BarJoinType.Straight45);
        frame.CalFrame();

        // The container for this frame's bars, labels and brick wall.
        GameObject frameObject = new GameObject();

        #region 初始化扁片 + 初始化树
        // As with FrameBEW, the dependency's node and scene object must already exist when this
        // runs.
        UpdateBoTreeAndPos(frameParameter, _id,frameObject);
        #endregion

        #region 初始化 Frame 父子关系
        Frame parentFrame2 = null;
        // The same dependency rules apply: the corner join types need a CornerBarGroup, the
        // separation and middle types need a JoinBar, and parentFrame2 stays null otherwise.
        if (frameParameter.DependOnID >= 0)
        {
            if (frameParameter.FrmJoinType == FrameJoinType.WithOutFrameCorner || frameParameter.FrmJoinType == FrameJoinType.WithFrameCorner)
            {
                CornerBarGroup cornerBarGroup = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as CornerBarGroup;

                #region 框架
                cornerBarGroup.FrameList.Add(frame);
                #endregion
                parentFrame2 = cornerBarGroup.ParentFrame;
            }
            else if (frameParameter.FrmJoinType == FrameJoinType.SeparationWithJoin || frameParameter.FrmJoinType == FrameJoinType.MiddleInFrame || frameParameter.FrmJoinType == FrameJoinType.SeparationWithOutJoin)
            {
                JoinBar joinBar = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as JoinBar;

                #region 框架
                joinBar.FrameList.Add(frame);
                #endregion
                parentFrame2 = joinBar.ParentFrame;
            }
            else
            {

            }
        }
        else
        {

        }
        #endregion

        #region 显示处理
        #region 绘制扁片
        // The container name and AttachObject link mirror the FrameBEW path.
        frameObject.name = "FrameTR";
        frame.AttachObject = frameObject;

        #region BarList
        if (frame.FrameBarList != null)
        {
            // Bars are built exactly as for FrameBEW: mesh from the bar arrays, collider added if
            // missing, vertices copied in place, offset set before parenting.
            frame.FrameBarList.ForEach(x =>
            {
                GameObject barObject = Instantiate(this._barPrefab) as GameObject;
                barObject.name = x._barPosition.ToString() + "-" + GetGuidHashCode();
                MeshFilter barMeshFilter = barObject.GetComponent<MeshFilter>();
                Mesh barMesh = new Mesh();
                barMesh.vertices = x.Vertices;
                barMesh.triangles = x.Triangles;
                barMesh.uv = x.UVS;
                barMesh.normals = x.Normals;
                barMeshFilter.mesh = barMesh;
                MeshCollider meshCollert = barObject.GetComponent<MeshCollider>();
                if (meshCollert == null)
                {
                    barObject.AddComponent<MeshCollider>();
                }
                // The in-place copy requires _vertices4World to be at least as long as Vertices.
                for (int j1 = 0; j1 < x.Vertices.Length; j1++)
                {
                    x._vertices4World[j1] = x.Vertices[j1];
                }
                barObject.transform.localPosition = x.PosOffset3M;

                #region MeshFilter变化时更新顶点
                // The bar prefab must carry a SelfManager, which receives the owning frame object
                // and the vertex data.
                SelfManager manager = barObject.GetComponent<SelfManager>();
                manager.OwnGameObject = frameObject;
                manager.typeName = x._barPosition.ToString();
                manager.Vertices4World = x._vertices4World;
                manager.Vertices4 = x.Vertices4;
                manager.ptNumber = x.Vertices4World.Length;
                #endregion
                barObject.transform.SetParent(frameObject.transform);
                x.AttachObject = barObject;
            });
        }
        #endregion
        #endregion

        #region 显示下标尺
        // FrameTR builds only a bottom horizontal label, a right vertical label and a top height
        // label.
        if (frame.hDownInfoLabel != null)
        {
            GameObject frameHDownInfoLabelObject = Instantiate(this._frameHDownInfoLabelPrefab) as GameObject;
            // The name here is "Frame" plus the direction, without the "HDown" part used for
            // FrameBEW.
            frameHDownInfoLabelObject.name = "Frame" + frame.hDownInfoLabel._infoDir.ToString();
            frameHDownInfoLabelObject.transform.SetParent(frameObject.transform);
            for (int i = 0; i < frameHDownInfoLabelObject.transform.childCount; i++)
            {

                if (frameHDownInfoLabelObject.transform.GetChild(i).name == "LLine")
                {
                    LineRenderer lLine = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lLine != null)
                    {
                        lLine.SetPositions(frame.hDownInfoLabel.LLineArray);
                    }
                }
                else if (frameHDownInfoLabelObject.transform.GetChild(i).name == "RLine")
                {
                    LineRenderer rLine = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (rLine != null)
                    {
                        rLine.SetPositions(frame.hDownInfoLabel.RLineArray);
                    }
                }
                else if (frameHDownInfoLabelObject.transform.GetChild(i).name == "CValue")
                {
                    frameHDownInfoLabelObject.transform.GetChild(i).transform.position = frame.hDownInfoLabel.CenterPos;
                    TextMesh value = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<TextMesh>();
                    if (value != null)
                    {
                        VirtualCCHelper.UpdateTextSize(value, frame.hDownInfoLabel._infoType);
                        // The bottom label displays the frame width.
                        float tpMM = VirtualCCHelper.RoundMM(frame.WidthMM);
                        value.text = tpMM.ToString(VirtualCCHelper.MMAccuracy);
                    }

                }
                else
                {

                }
            }
            frame.hDownInfoLabel.AttachObject = frameHDownInfoLabelObject;
        }
        #endregion



        #region 垂直 右
        // The right vertical label displays HeightMM, and its name again omits the side word.
        if (frame.vRightInfoLabel != null)
        {
            GameObject frameHDownInfoLabelObject = Instantiate(this._frameVRightInfoLabelPrefab) as GameObject;
            frameHDownInfoLabelObject.name = "Frame" + frame.vRightInfoLabel._infoDir.ToString();
            frameHDownInfoLabelObject.transform.SetParent(frameObject.transform);
            for (int i = 0; i < frameHDownInfoLabelObject.transform.childCount; i++)
            {
                if (frameHDownInfoLabelObject.transform.GetChild(i).name == "TLine")
                {
                    LineRenderer TLine = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (TLine != null)
                    {
                        TLine.SetPositions(frame.vRightInfoLabel.TLineArray);
                    }
                }
                else if (frameHDownInfoLabelObject.transform.GetChild(i).name == "BLine")
                {
                    LineRenderer BLine = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (BLine != null)
                    {
                        BLine.SetPositions(frame.vRightInfoLabel.BLineArray);
                    }
                }
                else if (frameHDownInfoLabelObject.transform.GetChild(i).name == "CValue")
                {
                    frameHDownInfoLabelObject.transform.GetChild(i).transform.position = frame.vRightInfoLabel.CenterPos;
                    TextMesh value = frameHDownInfoLabelObject.transform.GetChild(i).GetComponent<TextMesh>();
                    if (value != null)
                    {
                        VirtualCCHelper.UpdateTextSize(value, frame.vRightInfoLabel._infoType);
                        float tpMM = VirtualCCHelper.RoundMM(frame.HeightMM);
                        value.text = tpMM.ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
                else
                {
                }
            }
            frame.vRightInfoLabel.AttachObject = frameHDownInfoLabelObject;
        }
        #endregion

        #region 垂直 高度 V_H
        // The top height label uses the same "TLine", "BLine" and "CValue" child names as the
        // vertical labels, with its own prefab.
        if (frame.vTopHeightInfoLabel != null)
        {
            GameObject frameTopHeightInfoLabelObject = Instantiate(this._frameTopHeightInfoLabelPrefab) as GameObject;
            frameTopHeightInfoLabelObject.name = "FrameTopHeightInfoLabel";
            frameTopHeightInfoLabelObject.transform.SetParent(frameObject.transform);

            for (int i = 0; i < frameTopHeightInfoLabelObject.transform.childCount; i++)
            {
                if (frameTopHeightInfoLabelObject.transform.GetChild(i).name == "TLine")
                {
                    LineRenderer TLine = frameTopHeightInfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (TLine != null)
                    {
                        TLine.SetPositions(frame.vTopHeightInfoLabel.TLineArray);
                    }
                }
                else if (frameTopHeightInfoLabelObject.transform.GetChild(i).name == "BLine")
                {
                    LineRenderer BLine = frameTopHeightInfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (BLine != null)
                    {
                        BLine.SetPositions(frame.vTopHeightInfoLabel.BLineArray);
                    }
                }
                else if (frameTopHeightInfoLabelObject.transform.GetChild(i).name == "CValue")
                {
                    frameTopHeightInfoLabelObject.transform.GetChild(i).transform.position = frame.vTopHeightInfoLabel.CenterPos;
                    TextMesh value = frameTopHeightInfoLabelObject.transform.GetChild(i).GetComponent<TextMesh>();
                    if (value != null)
                    {
                        VirtualCCHelper.UpdateTextSize(value, frame.vTopHeightInfoLabel._infoType);
                        // This label shows TriagnelHeightMM instead of HeightMM, formatted like
                        // the other values.
                        float tpMM = VirtualCCHelper.RoundMM(frame.TriagnelHeightMM);
                        value.text = tpMM.ToString(VirtualCCHelper.MMAccuracy);
                    }

                }
                else
                {

                }
            }
            // The label model keeps a link to its scene object.
            frame.vTopHeightInfoLabel.AttachObject = frameTopHeightInfoLabelObject;
        }
        #endregion

        #region 砖墙
        // The brick wall is built as for FrameBEW and sits at frameObject's origin because its
        // position is set after parenting.
        if (frame.brickWall != null)
        {

            GameObject brickWallObject = Instantiate(this._brickWallPrefab) as GameObject;
            brickWallObject.name = "BrickWall";
            brickWallObject.transform.SetParent(frameObject.transform);

            MeshFilter brickWallMeshFilter = brickWallObject.GetComponent<MeshFilter>();
            Mesh brickWallMesh = new Mesh();
            brickWallMesh.vertices = frame.brickWall.Vertices;
            brickWallMesh.triangles = frame.brickWall.Triangles;
            brickWallMesh.uv = frame.brickWall.UVS;
            brickWallMeshFilter.mesh = brickWallMesh;
            for (int j1 = 0; j1 < frame.brickWall.Vertices.Length; j1++)
            {
                // The in-place copy requires _vertices4World to be at least as long as Vertices.
                frame.brickWall._vertices4World[j1] = frame.brickWall.Vertices[j1];
            }
            brickWallObject.transform.localPosition = Vector3.zero;
            SelfManager brickWallManager = brickWallObject.GetComponent<SelfManager>();
            brickWallManager.Vertices4World = frame.brickWall._vertices4World;
            brickWallManager.Vertices4 = frame.brickWall.Vertices4;
            brickWallManager.ptNumber = frame.brickWall.Vertices4World.Length;
            brickWallManager.OwnGameObject = frameObject;
            frame.brickWall.AttachObject = brickWallObject;
        }
        #endregion

        #region 显示处理
        // Same facing-label rule as FrameBEW; with no left vertical label on FrameTR, vLeftShow in
        // the Right case only changes the flag before UpdateInfo.
        if (frameParameter.FrmJoinPos == FrameJoinPos.Left)
        {
            frame.vRightShow = false;
            frame.UpdateInfo();

            if (parentFrame2 != null)
            {
                parentFrame2.vLeftShow = false;
                parentFrame2.UpdateInfo();
            }
        }
        else if (frameParameter.FrmJoinPos == FrameJoinPos.Right)
        {
            frame.vLeftShow = false;
            frame.UpdateInfo();

            if (parentFrame2 != null)
            {
                parentFrame2.vRightShow = false;
                parentFrame2.UpdateInfo();
            }
        }
        #endregion
        
        // Called last, after every child of frameObject exists and is attached to its model.
        UpdateStactReleation(_id, frameObject, frame);
        #endregion
    }

}
