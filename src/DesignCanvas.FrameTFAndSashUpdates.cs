/*
 * Turns computed window geometry into Unity scene objects. AddFrameTF calls CalFrame on a new
 * FrameTF and creates an empty root object. It links the frame to the corner group or join bar it
 * depends on, then builds a mesh object for each bottom, right and left bar and each divided
 * glass, plus dimension labels, all parented under that root. UpdateSash dispatches on sash type.
 * UpdateGlassSash destroys the sash object's children, recalculates the sash and rebuilds one
 * object per leaf with its bars and, for screen leaves, an open-way mesh. Each model object's
 * AttachObject is pointed at its new GameObject, and SelfManager components receive the vertex
 * data.
 */
using Assets.Scripts.Comm;
using UnityEngine;
using FairyGUI;
using Vectrosity;

/// <summary>
/// 作用于ObjectLayer
/// </summary>
partial class DesignCanvas : MonoBehaviour
{
    /// <summary>
    /// 添加框编
    /// </summary>
    private void AddFrameTF(FrameParameter frameParameter,int _id)
    {

        // Every bar, glass and label read below comes from this frame, so CalFrame is called once
        // before any of them are touched.
        FrameTF frame = new FrameTF(frameParameter);
        frame.CalFrame();

        //为FrameTF创建管理类
        GameObject frameObject = new GameObject();
        // The id and the still-empty root object go to UpdateBoTreeAndPos before any bar, glass or
        // label is parented under it.
        UpdateBoTreeAndPos(frameParameter, _id, frameObject);

        // dependFrame stays null when DependOnID is negative or the join type matches neither
        // branch below. The join-position block at the end then changes only the new frame's own
        // label flags.
        Frame dependFrame = null;
        if (frameParameter.DependOnID >= 0)
        {
            // The two corner join types resolve the id to a CornerBarGroup and the three join-bar
            // types to a JoinBar. In both cases the new frame is appended to that object's
            // FrameList and its ParentFrame becomes the frame whose labels may be hidden later.
            if (frameParameter.FrmJoinType == FrameJoinType.WithOutFrameCorner || frameParameter.FrmJoinType == FrameJoinType.WithFrameCorner)
            {
                // Precondition: DependOnID must resolve to a CornerBarGroup here, because the
                // result of the as-cast is used without a null check.
                CornerBarGroup cornerBarGroup = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as CornerBarGroup;
                cornerBarGroup.FrameList.Add(frame);
                dependFrame = cornerBarGroup.ParentFrame;
            }
            else if (frameParameter.FrmJoinType == FrameJoinType.SeparationWithJoin || frameParameter.FrmJoinType == FrameJoinType.MiddleInFrame || frameParameter.FrmJoinType == FrameJoinType.SeparationWithOutJoin)
            {
                // Same precondition as the corner case: the id must resolve to a JoinBar for the
                // next two lines to run.
                JoinBar joinBar = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as JoinBar;
                joinBar.FrameList.Add(frame);
                dependFrame = joinBar.ParentFrame;
            }
        }

        frameObject.name = "FrameTF";
        // The model frame keeps a reference to its root so later updates can reach the scene
        // objects from the data side.
        frame.AttachObject = frameObject;

        // Each of the three bar blocks instantiates _barPrefab and gives it a unique name suffix
        // from GetGuidHashCode. It then builds a new Mesh from the bar's arrays, copies the
        // vertices into _vertices4World, fills the prefab's SelfManager and parents the object
        // under the root.
        if (frame.BottomBar != null)
        {
            Bar barTemp = frame.BottomBar;
            GameObject currentGameObject = Instantiate(_barPrefab) as GameObject;
            currentGameObject.name = "BottomBar-" + GetGuidHashCode();

            MeshFilter meshFilter = currentGameObject.GetComponent<MeshFilter>();
            Mesh mesh = new Mesh();
            // Vertices are assigned before triangles because Unity rejects triangle indices that
            // point past the current vertex count.
            mesh.vertices = barTemp.Vertices;
            mesh.triangles = barTemp.Triangles;
            mesh.uv = barTemp.UVS;
            mesh.normals = barTemp.Normals;
            meshFilter.mesh = mesh;

            // A MeshCollider is added only if the prefab has none; one added this way takes the
            // mesh already on the MeshFilter. An existing collider is left as it is.
            MeshCollider meshCollider = currentGameObject.GetComponent<MeshCollider>();
            if (meshCollider == null)
            {
                currentGameObject.AddComponent<MeshCollider>();
            }


            // The copy is made element by element into the existing array, so _vertices4World must
            // be at least as long as Vertices. The same array object is then handed to SelfManager
            // below.
            for (int i = 0; i < barTemp.Vertices.Length; i++)
            {
                barTemp._vertices4World[i] = barTemp.Vertices[i];
            }

            // The object has no parent yet, so this local position is a world position. SetParent
            // below keeps world position by default, so the bar stays at PosOffset3M in world
            // space whatever the root's transform is.
            currentGameObject.transform.localPosition = barTemp.PosOffset3M;

            //添加自定义管理类SelfManager
            SelfManager selfManager = currentGameObject.GetComponent<SelfManager>();
            selfManager.OwnGameObject = frameObject;                        //FrameTF类型最外层根类
            selfManager.typeName = barTemp._barPosition.ToString();         //类型
            selfManager.Vertices4World = barTemp._vertices4World;           //定点信息
            selfManager.Vertices4 = barTemp.Vertices4;                      //截面定点信息，用于判断选中和拖拽

            selfManager.ptNumber = barTemp.Vertices4World.Length;              //点个数


            currentGameObject.transform.SetParent(frameObject.transform);

            // After this binding, code holding the Bar model can reach and move or recolour its
            // scene object.
            barTemp.AttachObject = currentGameObject;                           //关系绑定
        }

        // Same steps as the bottom bar, with a "RightBar-" name prefix.
        if (frame.RightBar != null)
        {
            Bar barTemp = frame.RightBar;
            GameObject currentGameObject = Instantiate(_barPrefab) as GameObject;
            currentGameObject.name = "RightBar-" + GetGuidHashCode();
            MeshFilter meshFilter = currentGameObject.GetComponent<MeshFilter>();
            Mesh mesh = new Mesh();
            mesh.vertices = barTemp.Vertices;
            mesh.triangles = barTemp.Triangles;
            mesh.uv = barTemp.UVS;
            mesh.normals = barTemp.Normals;
            meshFilter.mesh = mesh;

            MeshCollider meshCollider = currentGameObject.GetComponent<MeshCollider>();
            if (meshCollider == null)
            {
                currentGameObject.AddComponent<MeshCollider>();
            }
            for (int i = 0; i < barTemp.Vertices.Length; i++)
            {
                barTemp._vertices4World[i] = barTemp.Vertices[i];
            }

            currentGameObject.transform.localPosition = barTemp.PosOffset3M;

            //添加自定义管理类SelfManager
            SelfManager selfManager = currentGameObject.GetComponent<SelfManager>();
            selfManager.OwnGameObject = frameObject;                        //FrameTF类型最外层根类
            selfManager.typeName = barTemp._barPosition.ToString();         //类型
            selfManager.Vertices4World = barTemp._vertices4World;           //定点信息
            selfManager.Vertices4 = barTemp.Vertices4;                      //截面定点信息，用于判断选中和拖拽

            selfManager.ptNumber = barTemp.Vertices4World.Length;              //点个数


            currentGameObject.transform.SetParent(frameObject.transform);

            barTemp.AttachObject = currentGameObject;
        }
        // Same steps again for the left bar; a frame without a left bar simply gets no object
        // here.
        if (frame.LeftBar != null)
        {
            Bar barTemp = frame.LeftBar;
            GameObject currentGameObject = Instantiate(_barPrefab) as GameObject;
            currentGameObject.name = "LeftBar-" + GetGuidHashCode();
            MeshFilter meshFilter = currentGameObject.GetComponent<MeshFilter>();
            Mesh mesh = new Mesh();
            mesh.vertices = barTemp.Vertices;
            mesh.triangles = barTemp.Triangles;
            mesh.uv = barTemp.UVS;
            mesh.normals = barTemp.Normals;
            meshFilter.mesh = mesh;

            MeshCollider meshCollider = currentGameObject.GetComponent<MeshCollider>();
            if (meshCollider == null)
            {
                currentGameObject.AddComponent<MeshCollider>();
            }

            for (int i = 0; i < barTemp.Vertices.Length; i++)
            {
                barTemp._vertices4World[i] = barTemp.Vertices[i];
            }

            currentGameObject.transform.localPosition = barTemp.PosOffset3M;

            //添加自定义管理类SelfManager
            SelfManager selfManager = currentGameObject.GetComponent<SelfManager>();
            selfManager.OwnGameObject = frameObject;                        //FrameTF类型最外层根类
            selfManager.typeName = barTemp._barPosition.ToString();         //类型
            selfManager.Vertices4World = barTemp._vertices4World;           //定点信息
            selfManager.Vertices4 = barTemp.Vertices4;                      //截面定点信息，用于判断选中和拖拽

            selfManager.ptNumber = barTemp.Vertices4World.Length;              //点个数

            currentGameObject.transform.SetParent(frameObject.transform);

            barTemp.AttachObject = currentGameObject;
        }

        // Glass panes use _glassPrefab and skip the _vertices4World copy. SelfManager receives the
        // Vertices array directly and a TypeName string rather than a bar position, and no
        // Vertices4 section is assigned.
        if (frame.DivideGlassList != null)
        {
            frame.DivideGlassList.ForEach(x =>
            {
                GameObject currentGameObject = Instantiate(_glassPrefab) as GameObject;
                currentGameObject.name = "DivideGlass-" + GetGuidHashCode();
                MeshFilter meshFilter = currentGameObject.GetComponent<MeshFilter>();
                Mesh mesh = new Mesh();
                mesh.vertices = x.Vertices;
                mesh.triangles = x.Triangles;
                mesh.uv = x.UVS;
                mesh.normals = x.Normals;
                meshFilter.mesh = mesh;

                MeshCollider meshCollider = currentGameObject.GetComponent<MeshCollider>();
                if (meshCollider == null)
                {
                    currentGameObject.AddComponent<MeshCollider>();
                }

                // As with bars, this runs before SetParent, so PosOffset3M ends up as the pane's
                // world position.
                currentGameObject.transform.localPosition = x.PosOffset3M;

                //添加自定义管理类SelfManager
                SelfManager selfManager = currentGameObject.GetComponent<SelfManager>();

                selfManager.typeName = x.TypeName;         //类型
                selfManager.Vertices4World = x.Vertices;           //定点信息

                selfManager.ptNumber = x.Vertices4World.Length;              //点个数

                selfManager.OwnGameObject = frameObject;
                currentGameObject.transform.SetParent(frameObject.transform);
            x.AttachObject = currentGameObject;
            });
        }


        #region 创建水平方向-上方信息
        // Each label prefab is searched by child name. The two line children get their point
        // arrays from the label model, and the "CValue" text child is moved to CenterPos and shows
        // a rounded dimension. Children with any other name are left untouched.
        if (frame.hUpInfoLabel != null)
        {
            //克隆一个对象
            GameObject currentGameObject = Instantiate(_frameHUpInfoLabelPrefab) as GameObject;
            // The label's direction enum is part of the object name, so labels of different
            // directions can be told apart in the hierarchy.
            currentGameObject.name = "FrameHUp" + frame.hUpInfoLabel._infoDir.ToString();

            //父子关系
            currentGameObject.transform.SetParent(frameObject.transform);

            //查找
            for (int i = 0; i <currentGameObject.transform.childCount; i++)
            {
                if (currentGameObject.transform.GetChild(i).name == "LLine")
                {
                    LineRenderer llineRenderer = currentGameObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (llineRenderer != null)
                    {
                        llineRenderer.SetPositions(frame.hUpInfoLabel.LLineArray);
                    }
                }
                else if (currentGameObject.transform.GetChild(i).name == "RLine")
                {
                    LineRenderer rlineRenderer = currentGameObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (rlineRenderer != null)
                    {
                        rlineRenderer.SetPositions(frame.hUpInfoLabel.RLineArray);
                    }
                }
                else if (currentGameObject.transform.GetChild(i).name == "CValue")
                {
                    // CenterPos is applied as a world position, after the label has already been
                    // parented under the frame root.
                    currentGameObject.transform.GetChild(i).transform.position = frame.hUpInfoLabel.CenterPos;
                    TextMesh textMesh = currentGameObject.transform.GetChild(i).GetComponent<TextMesh>();
                    if (textMesh != null)
                    {
                        VirtualCCHelper.UpdateTextSize(textMesh, frame.hUpInfoLabel._infoType);
                        // The width is rounded by RoundMM and then formatted with the shared
                        // MMAccuracy format string, so all labels show the same precision.
                        float currentValue = VirtualCCHelper.RoundMM(frame.WidthMM);
                        textMesh.text = currentValue.ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
            }

            // The label model keeps its object so UpdateInfo or later edits can update or hide it.
            frame.hUpInfoLabel.AttachObject = currentGameObject;      //标注与标注节点关系绑定
        }
        // A second horizontal label built the same way shows Width1MM instead of WidthMM.
        if (frame.hUpW1InfoLabel != null)
        {
            //克隆一个对象
            GameObject currentGameObject = Instantiate(_frameHUpInfoLabelPrefab) as GameObject;
            currentGameObject.name = "FrameHUp" + frame.hUpW1InfoLabel._infoDir.ToString();

            //父子关系
            currentGameObject.transform.SetParent(frameObject.transform);

            //查找
            for (int i = 0; i < currentGameObject.transform.childCount; i++)
            {
                if (currentGameObject.transform.GetChild(i).name == "LLine")
                {
                    LineRenderer llineRenderer = currentGameObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (llineRenderer != null)
                    {
                        llineRenderer.SetPositions(frame.hUpW1InfoLabel.LLineArray);
                    }
                }
                else if (currentGameObject.transform.GetChild(i).name == "RLine")
                {
                    LineRenderer rlineRenderer = currentGameObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (rlineRenderer != null)
                    {
                        rlineRenderer.SetPositions(frame.hUpW1InfoLabel.RLineArray);
                    }
                }
                else if (currentGameObject.transform.GetChild(i).name == "CValue")
                {
                    currentGameObject.transform.GetChild(i).transform.position = frame.hUpW1InfoLabel.CenterPos;
                    TextMesh textMesh = currentGameObject.transform.GetChild(i).GetComponent<TextMesh>();
                    if (textMesh != null)
                    {
                        VirtualCCHelper.UpdateTextSize(textMesh, frame.hUpW1InfoLabel._infoType);
                        float currentValue = VirtualCCHelper.RoundMM(frame.Width1MM);
                        textMesh.text = currentValue.ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
            }

            frame.hUpW1InfoLabel.AttachObject = currentGameObject;      //标注与标注节点关系绑定

            // The label is always created, but it is deactivated when Width1MM is under 400. For
            // example, 350 leaves it hidden, while 400 keeps it visible.
            if (frame.Width1MM < 400.0f)
            {
                frame.hUpW1InfoLabel.AttachObject.SetActive(false);
            }
        }

        #endregion
        #region 创建垂直方向-右侧信息
        // The vertical label uses a separate prefab whose line children are named "TLine" and
        // "BLine", and its text shows HeightMM.
        if (frame.vRightInfoLabel != null)
        {
            //克隆一个对象
            GameObject currentGameObject = Instantiate(_frameVRightInfoLabelPrefab) as GameObject;
            currentGameObject.name = "Frame" + frame.vRightInfoLabel._infoDir.ToString();

            //父子关系
            currentGameObject.transform.SetParent(frameObject.transform);

            //查找
            for (int i = 0; i < currentGameObject.transform.childCount; i++)
            {
                if (currentGameObject.transform.GetChild(i).name == "TLine")
                {
                    LineRenderer llineRenderer = currentGameObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (llineRenderer != null)
                    {
                        llineRenderer.SetPositions(frame.vRightInfoLabel.TLineArray);
                    }
                }
                else if (currentGameObject.transform.GetChild(i).name == "BLine")
                {
                    LineRenderer rlineRenderer = currentGameObject.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (rlineRenderer != null)
                    {
                        rlineRenderer.SetPositions(frame.vRightInfoLabel.BLineArray);
                    }
                }
                else if (currentGameObject.transform.GetChild(i).name == "CValue")
                {
                    currentGameObject.transform.GetChild(i).transform.position = frame.vRightInfoLabel.CenterPos;
                    TextMesh textMesh = currentGameObject.transform.GetChild(i).GetComponent<TextMesh>();
                    if (textMesh != null)
                    {
                        VirtualCCHelper.UpdateTextSize(textMesh, frame.vRightInfoLabel._infoType);
                        float currentValue = VirtualCCHelper.RoundMM(frame.HeightMM);
                        textMesh.text = currentValue.ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
            }
            frame.vRightInfoLabel.AttachObject = currentGameObject;      //标注与标注节点关系绑定
        }
        #endregion

        // For a Left join, the new frame's right label flag and the depended frame's left label
        // flag are cleared. A Right join clears the opposite pair. Each frame then calls
        // UpdateInfo after the label objects above exist. Any other join position changes no
        // flags.
        if (frameParameter.FrmJoinPos == FrameJoinPos.Left)
        {
            frame.vRightShow = false;
            frame.UpdateInfo();
            // dependFrame is null for stand-alone frames, so only the new frame is updated in that
            // case.
            if (dependFrame != null)
            {
                dependFrame.vLeftShow = false;
                dependFrame.UpdateInfo();
            }
        }
        else if (frameParameter.FrmJoinPos == FrameJoinPos.Right)
        {
            frame.vLeftShow = false;
            frame.UpdateInfo();
            if (dependFrame != null)
            {
                dependFrame.vRightShow = false;
                dependFrame.UpdateInfo();
            }
        }

        //关系树构建
        UpdateStactReleation(_id, frameObject, frame);

    }

    #region 更新关联扇的显示，如果是多个单板的拼装产品。
    /// <summary>
    /// Only BaseSash is read from the parameter object. Glass sashes go to UpdateGlassSash and
    /// screen sashes to UpdateScreenSash, and any other sash type leaves the scene unchanged.
    /// </summary>
    public void UpdateSash(UIBaseSashParameter uiBaseSashParameter,UIBaseSashParaDetile uiBaseSashParaDetile)
    {
        if (uiBaseSashParameter.BaseSash.sashType == SashType.GlassSash)
        {
            UpdateGlassSash(uiBaseSashParameter.BaseSash,uiBaseSashParaDetile);
        }
        else if(uiBaseSashParameter.BaseSash.sashType == SashType.ScreenSash)
        {
            UpdateScreenSash(uiBaseSashParameter.BaseSash, uiBaseSashParaDetile);
        }
    }
    #region 玻璃扇
    /// <summary>
    /// Rebuilds a glass sash's scene content in place. The sash object itself,
    /// _baseSash.AttachObject, is kept, and its children are replaced.
    /// </summary>
    void UpdateGlassSash(BaseSash _baseSash, UIBaseSashParaDetile uiBaseSashParaDetile)
    {
        // Object.Destroy takes effect at the end of the frame, so the old children still count
        // toward childCount until then. The new leaves are appended after them in the child list.
        for (int i = _baseSash.AttachObject.transform.childCount - 1; i >=0 ; i--)
        {
            GameObject.Destroy(_baseSash.AttachObject.transform.GetChild(i).gameObject);
        }
        // Recalculation happens after the old objects are queued for destruction and before
        // _sashElementList is read, so the new objects are built from fresh geometry.
        _baseSash.ReCalSash();

        // If the sash is not a GlassSash, the as-cast gives null: the old children are destroyed
        // and nothing is rebuilt.
        GlassSash glassSash = _baseSash as GlassSash;

        GameObject GlassSashObject = _baseSash.AttachObject;        //玻璃扇

        if (glassSash != null)
        {
            //扇叶数据
            for (int i = 0; i < glassSash._sashElementList.Count; i++)
            {
                // Elements are dispatched on the leaf's TypeName string. Only "SashLeaf" and
                // "ScreenLeaf" build anything, and other names are skipped.
                if (glassSash._sashElementList[i]._sashLeaf.TypeName == "SashLeaf")
                {
                    // Precondition: a leaf whose TypeName is "SashLeaf" must really be a SashLeaf,
                    // or this direct cast throws.
                    SashLeaf sashLeaf = (SashLeaf)glassSash._sashElementList[i]._sashLeaf;

                    GameObject SashLeafGameObject = null;
                    // The prefab follows the element's own _sashType, not the type of the outer
                    // sash.
                    if (glassSash._sashElementList[i]._sashType == SashType.GlassSash)
                    {
                        SashLeafGameObject = Instantiate(_GlassSashLeafPrefab) as GameObject;
                    }
                    else if (glassSash._sashElementList[i]._sashType == SashType.ScreenSash)
                    {
                        SashLeafGameObject = Instantiate(_ScreenSashLeafPrefab) as GameObject;
                    }

                    // An element whose type is neither glass nor screen ends the whole method.
                    // Leaves built for earlier elements stay, and later elements are not built.
                    if (SashLeafGameObject == null)
                    {
                        Debug.LogError("targetObject is null");
                        return;
                    }

                    // The leaf is parented before its position is set, so PosOffset3M below is
                    // relative to the sash object rather than world space.
                    SashLeafGameObject.transform.SetParent(GlassSashObject.transform);


                    MeshFilter meshFilter = SashLeafGameObject.GetComponent<MeshFilter>();
                    Mesh mesh = new Mesh();
                    mesh.vertices = sashLeaf.Vertices;
                    mesh.triangles = sashLeaf.Triangles;
                    mesh.uv = sashLeaf.UVS;
                    mesh.normals = sashLeaf.Normals;
                    meshFilter.mesh = mesh;

                    MeshCollider meshCollider = SashLeafGameObject.GetComponent<MeshCollider>();
                    if (meshCollider == null)
            {
                SashLeafGameObject.AddComponent<MeshCollider>();
            }

                    // Same in-place copy as for frame bars, so _vertices4World must be at least as
                    // long as Vertices.
                    for (int j = 0; j < sashLeaf.Vertices.Length; j++)
                    {
                        sashLeaf._vertices4World[j] = sashLeaf.Vertices[j];
                    }

                    // An empty "LeafFrame" child groups the leaf's frame bars so they can be
                    // positioned together through one transform.
                    GameObject frameObject = new GameObject();
                    frameObject.transform.SetParent(SashLeafGameObject.transform);
                    frameObject.name = "LeafFrame";
                    sashLeaf._frame.AttachObject = frameObject;

                    if (sashLeaf._frame.FrameBarList != null)
                    {
                        // Frame bars inside a leaf are named only by bar position, with no unique
                        // suffix. Their SelfManager owner is the glass sash object, not the leaf.
                        sashLeaf._frame.FrameBarList.ForEach(x =>
                        {
                            GameObject currentGameObject = Instantiate(_barPrefab) as GameObject;
                            currentGameObject.name = x._barPosition.ToString();
                            MeshFilter meshFilter_1 = currentGameObject.GetComponent<MeshFilter>();
                            Mesh mesh_1 = new Mesh();
                            mesh_1.vertices = x.Vertices;
                            mesh_1.triangles = x.Triangles;
                            mesh_1.uv = x.UVS;
                            mesh_1.normals = x.Normals;
                            meshFilter_1.mesh = mesh_1;

                            MeshCollider meshCollider_1 = currentGameObject.GetComponent<MeshCollider>();
                            if (meshCollider_1 == null)
                            {
                                currentGameObject.AddComponent<MeshCollider>();
                            }

                            for (int n = 0; n < x.Vertices.Length; n++)
                            {
                                x._vertices4World[n] = x.Vertices[n];
                            }

                            // This is set before the bar is parented, so it is a world position.
                            // SetParent keeps it, and the bar then holds a fixed offset from
                            // LeafFrame and follows every later move of LeafFrame or the leaf.
                            currentGameObject.transform.localPosition = x.PosOffset3M;

                            //添加自定义管理类SelfManager
                            SelfManager selfManager_1 = currentGameObject.GetComponent<SelfManager>();
                            selfManager_1.typeName = x._barPosition.ToString();         //类型
                            selfManager_1.Vertices4World = x._vertices4World;           //定点信息
                            selfManager_1.Vertices4 = x.Vertices4;                      //截面定点信息，用于判断选中和拖拽

                            selfManager_1.ptNumber = x.Vertices4World.Length;              //点个数
                            selfManager_1.OwnGameObject = GlassSashObject;                 //扇叶所在的扇玻璃

                            currentGameObject.transform.SetParent(frameObject.transform);

                            x.AttachObject = currentGameObject;

                            
                        });

                    }


                    SashLeafGameObject.transform.localPosition = sashLeaf.PosOffset3M;
                    // LeafFrame and all its bars are moved as one to the world point P1M3, after
                    // the leaf itself has been placed.
                    frameObject.transform.position = sashLeaf.P1M3;


                    //添加自定义管理类SelfManager
                    SelfManager selfManager = SashLeafGameObject.GetComponent<SelfManager>();
                    selfManager.Vertices4World = sashLeaf._vertices4World;           //定点信息
                    selfManager.Vertices4 = sashLeaf.Vertices4;                      //截面定点信息，用于判断选中和拖拽

                    selfManager.ptNumber = sashLeaf.Vertices4World.Length;              //点个数
                    // Picking the leaf leads back to the whole glass sash object, the same owner
                    // its frame bars use.
                    selfManager.OwnGameObject = GlassSashObject;                 //扇叶所在的扇玻璃


                    // LeafFrame was appended to the end of the child list, so index 0 is the
                    // prefab's own first child whenever the prefab has children.
                    if (SashLeafGameObject.transform.childCount > 0)
                    {
                        GameObject arrow = SashLeafGameObject.transform.GetChild(0).gameObject;
                        sashLeaf.AttachArrow = arrow;
                        // This is a world position with a small negative z, and the arrow mesh
                        // comes from the leaf model.
                        arrow.transform.position = new Vector3(0, 0, -0.001f);  //提前箭头
                        MeshFilter arrow_MeshFilter = arrow.GetComponent<MeshFilter>();
                        arrow_MeshFilter.mesh = sashLeaf.GetArrowMesh();

                        // Reading Renderer.material gives this renderer its own material instance,
                        // so the texture change affects only this arrow.
                        Material material = arrow.GetComponent<MeshRenderer>().material;
                        Texture2D texture2D = null;
                        // The texture is picked by open way. Any other open way, or a resource
                        // that fails to load, leaves texture2D null, and the material keeps its
                        // current texture.
                        if (sashLeaf.LeafOpenWay == LeafOpenWay.LeftPush)
                        {
                            texture2D = (Texture2D)Resources.Load("Textures/Arrow/left");
                        }
                        else if (sashLeaf.LeafOpenWay == LeafOpenWay.RigthPush)
                        {
                            texture2D = (Texture2D)Resources.Load("Textures/Arrow/right");
                        }
                        else if (sashLeaf.LeafOpenWay == LeafOpenWay.LeftRigthPush)
                        {
                            texture2D = (Texture2D)Resources.Load("Textures/Arrow/leftright");
                        }
                        else if (sashLeaf.LeafOpenWay == LeafOpenWay.UpPush)
                        {
                            texture2D = (Texture2D)Resources.Load("Textures/Arrow/up");
                        }
                        else if (sashLeaf.LeafOpenWay == LeafOpenWay.DownPush)
                        {
                            texture2D = (Texture2D)Resources.Load("Textures/Arrow/down");
                        }
                        else if (sashLeaf.LeafOpenWay == LeafOpenWay.UpDownPush)
                        {
                            texture2D = (Texture2D)Resources.Load("Textures/Arrow/updown");
                        }

                        if (texture2D != null)
                        {
                            material.SetTexture("_MainTex", texture2D);
                        }
                    }


                    // The binding is made before the z shift below, and the shift moves the leaf,
                    // its arrow and LeafFrame together.
                    sashLeaf.AttachObject = SashLeafGameObject;

                    // PathWay is added on top of PosOffset3M along local z.
                    SashLeafGameObject.transform.localPosition += new Vector3(0, 0, sashLeaf.PathWay);
                    
                }
                else if (glassSash._sashElementList[i]._sashLeaf.TypeName == "ScreenLeaf")
                {
                    // Precondition: a leaf whose TypeName is "ScreenLeaf" must really be a
                    // ScreenLeaf. Unlike a sash leaf, this object is parented only after
                    // positioning.
                    ScreenLeaf screenLeaf = (ScreenLeaf)glassSash._sashElementList[i]._sashLeaf;
                    GameObject targetObject = Instantiate(_screenLeafPrefab) as GameObject;
                    targetObject.name = "ScreenLeaf";
                    MeshFilter meshFilter = targetObject.GetComponent<MeshFilter>();
                    Mesh mesh = new Mesh();
                    mesh.vertices = screenLeaf.Vertices;
                    mesh.triangles = screenLeaf.Triangles;
                    mesh.uv = screenLeaf.UVS;
                    mesh.normals = screenLeaf.Normals;
                    meshFilter.mesh = mesh;

                    // Same collider rule as elsewhere: one is added only when the prefab has none.
                    MeshCollider meshCollider = targetObject.GetComponent<MeshCollider>();
                    if (meshCollider == null)
            {
                targetObject.AddComponent<MeshCollider>();
            }

                    // Same in-place vertex copy; _vertices4World must cover every element of
                    // Vertices.
                    for (int j = 0; j < screenLeaf.Vertices.Length; j++)
                    {
                        screenLeaf._vertices4World[j] = screenLeaf.Vertices[j];
                    }

                    GameObject frameObject = new GameObject();
                    frameObject.transform.SetParent(targetObject.transform);
                    frameObject.name = "LeafFrame";
                    screenLeaf._frame.AttachObject = frameObject;

                    // Screen-leaf frame bars follow the same build steps as sash-leaf bars, but
                    // their SelfManager owner is the screen leaf object itself.
                    if (screenLeaf._frame.FrameBarList != null)
                    {
                        screenLeaf._frame.FrameBarList.ForEach(x =>
                        {
                            GameObject currentGameObject = Instantiate(_barPrefab) as GameObject;
                            currentGameObject.name = x._barPosition.ToString();
                            MeshFilter meshFilter_1 = currentGameObject.GetComponent<MeshFilter>();
                            Mesh mesh_1 = new Mesh();
                            mesh_1.vertices = x.Vertices;
                            mesh_1.triangles = x.Triangles;
                            mesh_1.uv = x.UVS;
                            mesh_1.normals = x.Normals;
                            meshFilter_1.mesh = mesh_1;

                            MeshCollider meshCollider_1 = currentGameObject.GetComponent<MeshCollider>();
                            if (meshCollider_1 == null)
                            {
                                currentGameObject.AddComponent<MeshCollider>();
                            }

                            for (int n = 0; n < x.Vertices.Length; n++)
                            {
                                x._vertices4World[n] = x.Vertices[n];
                            }

                            // No parent is set yet, so this is the bar's world position, and
                            // SetParent keeps it.
                            currentGameObject.transform.localPosition = x.PosOffset3M;

                            //添加自定义管理类SelfManager
                            SelfManager selfManager = currentGameObject.GetComponent<SelfManager>();
                            selfManager.typeName = x._barPosition.ToString();         //类型
                            selfManager.Vertices4World = x._vertices4World;           //定点信息
                            selfManager.Vertices4 = x.Vertices4;                      //截面定点信息，用于判断选中和拖拽

                            selfManager.ptNumber = x.Vertices4World.Length;              //点个数
                            selfManager.OwnGameObject = targetObject;                 //扇叶所在的纱窗扇

                            currentGameObject.transform.SetParent(frameObject.transform);

                            x.AttachObject = currentGameObject;
                        });

                    }


                    // The screen leaf has no parent yet, so this sets its world position, and
                    // SetParent at the end keeps it.
                    targetObject.transform.localPosition = screenLeaf.PosOffset3M;
                    // LeafFrame and its bars are moved together to P1M3.
                    frameObject.transform.position = screenLeaf.P1M3;


                    //添加自定义管理类SelfManager
                    SelfManager selfManager_1 = targetObject.GetComponent<SelfManager>();
                    selfManager_1.Vertices4World = screenLeaf._vertices4World;           //定点信息
                    selfManager_1.Vertices4 = screenLeaf.Vertices4;                      //截面定点信息，用于判断选中和拖拽

                    selfManager_1.ptNumber = screenLeaf.Vertices4World.Length;              //点个数
                    // Unlike the sash-leaf branch, the leaf's owner is the leaf object itself
                    // rather than the glass sash.
                    selfManager_1.OwnGameObject = targetObject;                 //扇叶所在的纱窗扇

                    // Only children named "OpenWay" get the open-way mesh, and its z comes from
                    // GetZValue keyed by that name. The mesh has vertices and triangles only, with
                    // no uv or normals.
                    for (int k = 0; k < targetObject.transform.childCount; k++)
                    {
                        if (targetObject.transform.GetChild(k).gameObject.name == "OpenWay")
                        {
                            GameObject currentGameObject = targetObject.transform.GetChild(k).gameObject;
                            currentGameObject.transform.localPosition = new Vector3(currentGameObject.transform.localPosition.x, currentGameObject.transform.localPosition.y, VirtualCCHelper.GetZValue(currentGameObject.name));

                            
                            MeshFilter meshFilter_1 = currentGameObject.GetComponent<MeshFilter>();
                            Mesh mesh_1 = new Mesh();
                            mesh_1.vertices = screenLeaf.OpenWayFrameVertices;
                            mesh_1.triangles = screenLeaf.OpenWayTriangles;
                            meshFilter_1.mesh = mesh_1;

                            //通过管理类查询信息
                            SelfManager selfManager_2 = currentGameObject.GetComponent<SelfManager>();
                            selfManager_2.Vertices4World = screenLeaf.OpenWayVertices4World;           //定点信息
                            selfManager_2.Vertices4 = screenLeaf.OpenWayVertices4;                      //截面定点信息，用于判断选中和拖拽

                            selfManager_2.ptNumber = screenLeaf.OpenWayPtLength;              //点个数
                            // FullLine is chosen by the numeric value of LeafOpenWay. For example,
                            // a value of 5 gives 0, and 6 or more gives 1.
                            if ((int)screenLeaf.LeafOpenWay < 6)
                            {
                                selfManager_2.FullLine = 0;
                            }
                            else
                        {
                                selfManager_2.FullLine = 1;
                            }
                    }
                }

                    // The leaf is parented only now, with world position kept, so the placement
                    // done above stays where it was set.
                    targetObject.transform.SetParent(GlassSashObject.transform);

                screenLeaf.AttachObject = targetObject;

                    // Rotation is applied last, after parenting, using the leaf's open way and
                    // Angle.
                    VirtualCCHelper.SetLeafRotation(targetObject, screenLeaf.LeafOpenWay, screenLeaf.Angle);
            }
        }
        }
    }
    #endregion
    #endregion
}
