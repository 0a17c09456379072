/*
 * Builds the scene objects for two kinds of window frame, FrameCAS and FrameA, from a
 * FrameParameter. Each method first computes the frame's geometry with CalFrame and creates an
 * empty root GameObject. It then links the frame into the CornerBarGroup or JoinBar it depends on.
 * Next it instantiates a prefab for each bar, glass pane, brick wall and dimension label, gives it
 * a Mesh or line data built from the computed arrays, and parents it under the root. Every part's
 * SelfManager is pointed back at the root, and each model object keeps its own GameObject in
 * AttachObject. Finally the dimension flags on the joined side are cleared on the new frame and
 * its parent, and UpdateStactReleation receives the finished root.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;

partial class DesignCanvas : MonoBehaviour
{
    /// <summary>
    /// Creates the root object and all child objects for a FrameCAS, using FrameBarList, two
    /// in-frame bar lists, the in-frame glass list, the horizontal-down and vertical-right labels
    /// and an optional brick wall. The same _id and root are passed to UpdateBoTreeAndPos at the
    /// start and UpdateStactReleation at the end.
    /// </summary>
    void AddFrameCAS(FrameParameter frameParameter, int _id)
    {
        // FrameCAS is given BarJoinType.Straight45 as its join type, while FrameA below takes only
        // the parameter.
        FrameCAS frame = new FrameCAS(frameParameter, BarJoinType.Straight45);
        // CalFrame fills in the geometry, so it must run before any bar, glass, wall or label data
        // on the frame is read below.
        frame.CalFrame();

        GameObject frameObject = new GameObject();
        // The root is handed over with _id while it is still empty and unnamed; its children are
        // added afterwards.
        UpdateBoTreeAndPos(frameParameter, _id, frameObject);

        // This stays null unless the frame depends on a CornerBarGroup or JoinBar, so the
        // join-position step near the end then changes only the new frame.
        Frame parentFrame = null;

        //如果框是依赖于边框角of其他框，
        if (frameParameter.DependOnID >= 0)
        {
            // Corner join types resolve DependOnID to a CornerBarGroup. The looked-up object must
            // really be of that type, because the as-cast gives null otherwise and the next line
            // dereferences it. Join types in neither group leave the frame unlinked and
            // parentFrame null.
            if (frameParameter.FrmJoinType == FrameJoinType.WithOutFrameCorner || frameParameter.FrmJoinType == FrameJoinType.WithFrameCorner)
            {
                CornerBarGroup cornerBarGroup = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as CornerBarGroup;
                cornerBarGroup.FrameList.Add(frame);
                parentFrame = cornerBarGroup.ParentFrame;
            }
            else if (frameParameter.FrmJoinType == FrameJoinType.SeparationWithJoin || frameParameter.FrmJoinType == FrameJoinType.MiddleInFrame || frameParameter.FrmJoinType == FrameJoinType.SeparationWithOutJoin)
            {
                // Separation and middle join types resolve the same ID to a JoinBar instead. The
                // new frame is appended to its FrameList, and its ParentFrame becomes the frame
                // whose side flags may be cleared at the end.
                JoinBar joinBar = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as JoinBar;
                joinBar.FrameList.Add(frame);
                parentFrame = joinBar.ParentFrame;
            }
        }

        frameObject.name = "FrameCAS";

        // The model keeps its root so later code working from the Frame can reach the scene
        // object.
        frame.AttachObject = frameObject;

        // Only FrameBarList is null-checked; the three in-frame lists are iterated inside this
        // block, so they are read only when FrameBarList exists.
        if (frame.FrameBarList != null)
        {
            frame.FrameBarList.ForEach(x =>
            {
                // Instantiate without a parent puts the copy at the scene root, so the
                // localPosition set below acts as a world position until SetParent runs.
                GameObject go = (Instantiate(_barPrefab) as GameObject);
                // The name starts with the bar position's enum name, for example "Top-" followed
                // by the GetGuidHashCode result.
                go.name = x._barPosition.ToString() + "-" + GetGuidHashCode();

                MeshFilter meshFilter = go.GetComponent<MeshFilter>();
                // Each part gets its own new Mesh from the arrays CalFrame produced. The triangle
                // indices must point into Vertices, and UVS and Normals must match its length, or
                // Unity reports an error.
                Mesh tMesh = new Mesh
                {
                    vertices = x.Vertices,
                    triangles = x.Triangles,
                    uv = x.UVS,
                    normals = x.Normals
                };
                meshFilter.mesh = tMesh;

                // A collider already on the prefab is left as it is; one is added only when the
                // prefab lacks it, after the mesh has been assigned.
                MeshCollider meshColider = go.GetComponent<MeshCollider>();
                if (meshColider == null)
                {
                    go.AddComponent<MeshCollider>();
                }

                // This is set before SetParent, which keeps world position by default. So the bar
                // stays at PosOffset3M in world space whatever transform the root has, instead of
                // being offset by it.
                go.transform.localPosition = x.PosOffset3M;

                SelfManager selfMGR = go.GetComponent<SelfManager>();
                // Every part's SelfManager refers to the same root, so the whole frame is
                // reachable from any single part.
                selfMGR.OwnGameObject = frameObject;
                // Top bars report their TypeName and the LineVertices outline; a Top bar with 4
                // line vertices gets ptNumber 4. Every other position reports its enum name and
                // the full mesh vertex array. Here a Top bar must have LineVertices, since its
                // Length is read without a check.
                if (x._barPosition == BarPosition.Top)
                {
                    selfMGR.typeName = x.TypeName;
                    selfMGR.Vertices4World = x.LineVertices;
                    selfMGR.ptNumber = x.LineVertices.Length;
                }
                else
                {
                    selfMGR.typeName = x._barPosition.ToString();
                    selfMGR.Vertices4World = x.Vertices;
                    selfMGR.ptNumber = x.Vertices.Length;
                }
                go.transform.SetParent(frameObject.transform);

                // The model bar keeps its own GameObject, while that GameObject's SelfManager
                // points at the root.
                x.AttachObject = go;
            });

            // Fixed in-frame bars are placed at CenterPtM3 rather than PosOffset3M and named with
            // a FixedBar prefix; otherwise the steps match the frame bars.
            frame.InFrameFixedBarList.ForEach(x =>
            {
                GameObject go = (Instantiate(_barPrefab) as GameObject);
                go.name = "FixedBar-" + GetGuidHashCode();

                MeshFilter meshFilter = go.GetComponent<MeshFilter>();
                Mesh tMesh = new Mesh
                {
                    vertices = x.Vertices,
                    triangles = x.Triangles,
                    uv = x.UVS,
                    normals = x.Normals
                };
                meshFilter.mesh = tMesh;

                MeshCollider meshColider = go.GetComponent<MeshCollider>();
                if (meshColider == null)
                {
                    go.AddComponent<MeshCollider>();
                }

                go.transform.localPosition = x.CenterPtM3;

                SelfManager selfMGR = go.GetComponent<SelfManager>();
                selfMGR.OwnGameObject = frameObject;
                // Unlike the outer frame bars, a Top bar here falls back to the position name and
                // mesh vertices when LineVertices is null.
                if (x._barPosition == BarPosition.Top && x.LineVertices != null)
                {
                    selfMGR.typeName = x.TypeName;
                    selfMGR.Vertices4World = x.LineVertices;
                    selfMGR.ptNumber = x.LineVertices.Length;
                }
                else
                {
                    selfMGR.typeName = x._barPosition.ToString();
                    selfMGR.Vertices4World = x.Vertices;
                    selfMGR.ptNumber = x.Vertices.Length;
                }
                go.transform.SetParent(frameObject.transform);

                x.AttachObject = go;
            });

            // Variable in-frame bars follow the same steps as the fixed ones and differ only in
            // the name prefix.
            frame.InFrameVariableBarList.ForEach(x =>
            {
                GameObject go = (Instantiate(_barPrefab) as GameObject);
                go.name = "VariableBar-" + GetGuidHashCode();

                MeshFilter meshFilter = go.GetComponent<MeshFilter>();
                Mesh tMesh = new Mesh
                {
                    vertices = x.Vertices,
                    triangles = x.Triangles,
                    uv = x.UVS,
                    normals = x.Normals
                };
                meshFilter.mesh = tMesh;

                MeshCollider meshColider = go.GetComponent<MeshCollider>();
                if (meshColider == null)
                {
                    go.AddComponent<MeshCollider>();
                }

                go.transform.localPosition = x.CenterPtM3;

                SelfManager selfMGR = go.GetComponent<SelfManager>();
                selfMGR.OwnGameObject = frameObject;
                if (x._barPosition == BarPosition.Top && x.LineVertices != null)
                {
                    selfMGR.typeName = x.TypeName;
                    selfMGR.Vertices4World = x.LineVertices;
                    selfMGR.ptNumber = x.LineVertices.Length;
                }
                else
                {
                    selfMGR.typeName = x._barPosition.ToString();
                    selfMGR.Vertices4World = x.Vertices;
                    selfMGR.ptNumber = x.Vertices.Length;
                }
                go.transform.SetParent(frameObject.transform);

                x.AttachObject = go;
            });

            // Glass panes use the glass prefab and sit at PosOffset3M. They report their TypeName
            // whatever their position, and they pass Vertices4 alongside the mesh vertices.
            frame.InFrameVariableGlassList.ForEach(x =>
            {
                GameObject go = (Instantiate(_glassPrefab) as GameObject);
                go.name = "FrameCASVariableGlass-" + GetGuidHashCode();

                MeshFilter meshFilter = go.GetComponent<MeshFilter>();
                Mesh tMesh = new Mesh
                {
                    vertices = x.Vertices,
                    triangles = x.Triangles,
                    uv = x.UVS,
                    normals = x.Normals
                };
                meshFilter.mesh = tMesh;

                MeshCollider meshColider = go.GetComponent<MeshCollider>();
                if (meshColider == null)
                {
                    go.AddComponent<MeshCollider>();
                }

                go.transform.localPosition = x.PosOffset3M;

                SelfManager selfMGR = go.GetComponent<SelfManager>();
                selfMGR.typeName = x.TypeName;
                selfMGR.Vertices4World = x.Vertices;
                selfMGR.Vertices4 = x.Vertices4;
                selfMGR.ptNumber = x.Vertices.Length;
                selfMGR.OwnGameObject = frameObject;

                go.transform.SetParent(frameObject.transform);

                x.AttachObject = go;
            });

        }



        // The horizontal dimension label is a prefab whose children are matched by name. LLine and
        // RLine get their polylines from the label, and CValue is moved and shows the width.
        // Children with any other name are left alone.
        if (frame.hDownInfoLabel != null)
        {
            GameObject hDownInfo = (Instantiate(_frameHDownInfoLabelPrefab) as GameObject);
            // The object name is "Frame" followed by the label's _infoDir value.
            hDownInfo.name = "Frame" + frame.hDownInfoLabel._infoDir.ToString();
            hDownInfo.transform.SetParent(frameObject.transform);

            // Each child is checked once. A matching child without a LineRenderer or TextMesh is
            // skipped without error.
            for (int iVertex = 0; iVertex < hDownInfo.transform.childCount; iVertex++)
            {
                if (hDownInfo.transform.GetChild(iVertex).name == "LLine")
                {
                    LineRenderer lLR = hDownInfo.transform.GetChild(iVertex).GetComponent<LineRenderer>();
                    if (lLR != null)
                    {
                        lLR.SetPositions(frame.hDownInfoLabel.LLineArray);
                    }
                }
                else if (hDownInfo.transform.GetChild(iVertex).name == "RLine")
                {
                    LineRenderer rLR = hDownInfo.transform.GetChild(iVertex).GetComponent<LineRenderer>();
                    if (rLR != null)
                    {
                        rLR.SetPositions(frame.hDownInfoLabel.RLineArray);
                    }
                }
                else if (hDownInfo.transform.GetChild(iVertex).name == "CValue")
                {
                    // The text is placed in world space at CenterPos after the label is already
                    // parented to the root, whereas the bars are positioned before parenting.
                    hDownInfo.transform.GetChild(iVertex).transform.position = frame.hDownInfoLabel.CenterPos;
                    TextMesh textMesh = hDownInfo.transform.GetChild(iVertex).GetComponent<TextMesh>();
                    if (textMesh != null)
                    {
                        VirtualCCHelper.UpdateTextSize(textMesh, frame.hDownInfoLabel._infoType);
                        // The width comes from the frame's WidthMM, passed through RoundMM and
                        // formatted with MMAccuracy as a .NET numeric format string.
                        float roundedLength = VirtualCCHelper.RoundMM(frame.WidthMM);
                        textMesh.text = roundedLength.ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
            }

            frame.hDownInfoLabel.AttachObject = hDownInfo;
        }

        // The vertical label mirrors the horizontal one, but uses TLine and BLine children and
        // shows HeightMM instead of WidthMM.
        if (frame.vRightInfoLabel != null)
        {
            GameObject vRightInfo = (Instantiate(_frameVRightInfoLabelPrefab) as GameObject);
            vRightInfo.name = "Frame" + frame.vRightInfoLabel._infoDir.ToString();
            vRightInfo.transform.SetParent(frameObject.transform);

            for (int iVertex = 0; iVertex < vRightInfo.transform.childCount; iVertex++)
            {
                if (vRightInfo.transform.GetChild(iVertex).name == "TLine")
                {
                    LineRenderer tLR = vRightInfo.transform.GetChild(iVertex).GetComponent<LineRenderer>();
                    if (tLR != null)
                    {
                        tLR.SetPositions(frame.vRightInfoLabel.TLineArray);
                    }
                }
                else if (vRightInfo.transform.GetChild(iVertex).name == "BLine")
                {
                    LineRenderer bLR = vRightInfo.transform.GetChild(iVertex).GetComponent<LineRenderer>();
                    if (bLR != null)
                    {
                        bLR.SetPositions(frame.vRightInfoLabel.BLineArray);
                    }
                }
                else if (vRightInfo.transform.GetChild(iVertex).name == "CValue")
                {
                    vRightInfo.transform.GetChild(iVertex).transform.position = frame.vRightInfoLabel.CenterPos;
                    TextMesh textMesh = vRightInfo.transform.GetChild(iVertex).GetComponent<TextMesh>();
                    if (textMesh != null)
                    {
                        VirtualCCHelper.UpdateTextSize(textMesh, frame.vRightInfoLabel._infoType);
                        float roundedLength = VirtualCCHelper.RoundMM(frame.HeightMM);
                        textMesh.text = roundedLength.ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
            }

            frame.vRightInfoLabel.AttachObject = vRightInfo;
        }

        // The optional brick wall is parented first and then placed at local zero. Unlike the
        // bars, it therefore sits at the root's origin and moves with the root.
        if (frame.brickWall != null)
        {
            GameObject brickWallObject = (Instantiate(_brickWallPrefab) as GameObject);
            brickWallObject.name = "BrickWall";
            brickWallObject.transform.SetParent(frameObject.transform);

            MeshFilter meshFilter = brickWallObject.GetComponent<MeshFilter>();
            Mesh tMesh = new Mesh
            {
                vertices = frame.brickWall.Vertices,
                triangles = frame.brickWall.Triangles,
                uv = frame.brickWall.UVS
            };
            meshFilter.mesh = tMesh;


            // Copies the mesh vertices into the wall's own _vertices4World array entry by entry; a
            // wall with 8 vertices overwrites entries 0 to 7. The array must be at least as long
            // as Vertices, and any extra entries keep their earlier values.
            for (int i = 0; i < frame.brickWall.Vertices.Length; i++)
            {
                frame.brickWall._vertices4World[i] = frame.brickWall.Vertices[i];
            }


            brickWallObject.transform.localPosition = Vector3.zero;


            SelfManager selfMGR = brickWallObject.GetComponent<SelfManager>();
            // The SelfManager gets the same array object that was just filled, while ptNumber is
            // taken from the Vertices4World property.
            selfMGR.Vertices4World = frame.brickWall._vertices4World;
            selfMGR.Vertices4 = frame.brickWall.Vertices4;
            selfMGR.ptNumber = frame.brickWall.Vertices4World.Length;
            selfMGR.OwnGameObject = frameObject;

            frame.brickWall.AttachObject = brickWallObject;
        }

        // When the frame joins on the left, the new frame's right vertical flag and the parent's
        // left flag are cleared, and UpdateInfo is called on each to apply them. Right mirrors
        // this. Any other FrmJoinPos changes neither frame, and a null parent limits the change to
        // the new frame.
        if (frameParameter.FrmJoinPos == FrameJoinPos.Left)
        {
            frame.vRightShow = false;
            frame.UpdateInfo();

            if (parentFrame != null)
            {
                parentFrame.vLeftShow = false;
                parentFrame.UpdateInfo();
            }
        }
        else if (frameParameter.FrmJoinPos == FrameJoinPos.Right)
        {
            frame.vLeftShow = false;
            frame.UpdateInfo();

            if (parentFrame != null)
            {
                parentFrame.vRightShow = false;
                parentFrame.UpdateInfo();
            }
        }

        // Called last, once every part and label exists and all AttachObject links are set.
        UpdateStactReleation(_id, frameObject, frame);
    }
    /// <summary>
    /// Builds a FrameA, which holds at most one bottom bar, outer arc bar, arc glass pane, inner
    /// arc bar, horizontal-up label and vertical-right label. Each part is created only when
    /// present.
    /// </summary>
    void AddFrameA(FrameParameter frameParameter, int _id)
    {
        FrameA frame = new FrameA(frameParameter);
        // The geometry is computed here, before any part of the frame is read.
        frame.CalFrame();

        GameObject frameObject = new GameObject();
        UpdateBoTreeAndPos(frameParameter, _id, frameObject);

        Frame parentFrame = null;

        //如果框是依赖于边框角of其他框，
        if (frameParameter.DependOnID >= 0)
        {
            // Dependency linking works as for FrameCAS. Corner join types add the frame to a
            // CornerBarGroup, separation and middle types add it to a JoinBar, and the found
            // object must be of that type.
            if (frameParameter.FrmJoinType == FrameJoinType.WithOutFrameCorner || frameParameter.FrmJoinType == FrameJoinType.WithFrameCorner)
            {
                CornerBarGroup cornerBarGroup = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as CornerBarGroup;
                cornerBarGroup.FrameList.Add(frame);
                parentFrame = cornerBarGroup.ParentFrame;
            }
            else if (frameParameter.FrmJoinType == FrameJoinType.SeparationWithJoin || frameParameter.FrmJoinType == FrameJoinType.MiddleInFrame || frameParameter.FrmJoinType == FrameJoinType.SeparationWithOutJoin)
            {
                JoinBar joinBar = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as JoinBar;
                joinBar.FrameList.Add(frame);
                parentFrame = joinBar.ParentFrame;
            }
        }


        frameObject.name = "FrameA";

        frame.AttachObject = frameObject;

        // The bottom bar reports its position name and full mesh vertices, never LineVertices, and
        // passes Vertices4 as well.
        if (frame.BottomBar != null)
        {
            Bar bar = frame.BottomBar;
            GameObject go = (Instantiate(_barPrefab) as GameObject);
            go.name = bar._barPosition.ToString() + "-" + GetGuidHashCode();

            MeshFilter meshFilter = go.GetComponent<MeshFilter>();
            Mesh tMesh = new Mesh();
            tMesh.vertices = bar.Vertices;
            tMesh.triangles = bar.Triangles;
            tMesh.uv = bar.UVS;
            tMesh.normals = bar.Normals;
            meshFilter.mesh = tMesh;

            MeshCollider meshColider = go.GetComponent<MeshCollider>();
            if (meshColider == null)
            {
                go.AddComponent<MeshCollider>();
            }

            // Fills the bar's _vertices4World with the mesh vertices before that array is handed
            // to the SelfManager, so the array must be at least Vertices.Length long.
            for (int iVertex = 0; iVertex < bar.Vertices.Length; iVertex++)
            {
                bar._vertices4World[iVertex] = bar.Vertices[iVertex];
            }

            // This is set before parenting, so PosOffset3M acts as a world position that SetParent
            // keeps.
            go.transform.localPosition = bar.PosOffset3M;

            SelfManager selfMGR = go.GetComponent<SelfManager>();
            selfMGR.OwnGameObject = frameObject;
            selfMGR.typeName = bar._barPosition.ToString();
            selfMGR.Vertices4World = bar._vertices4World;
            selfMGR.Vertices4 = bar.Vertices4;
            selfMGR.ptNumber = bar.Vertices4World.Length;

            go.transform.SetParent(frameObject.transform);

            bar.AttachObject = go;
        }

        // The outer arc bar gives its LineVertices outline as both Vertices4World and Vertices4,
        // and its point count comes from that outline.
        if (frame.ArcBarOut != null)
        {
            GameObject go = (Instantiate(_barPrefab) as GameObject);
            go.name = frame.ArcBarOut._barPosition.ToString() + "ArcBarOut";

            MeshFilter meshFilter = go.GetComponent<MeshFilter>();
            Mesh tMesh = new Mesh();
            tMesh.vertices = frame.ArcBarOut.Vertices;
            tMesh.triangles = frame.ArcBarOut.Triangles;
            tMesh.uv = frame.ArcBarOut.UVS;
            tMesh.normals = frame.ArcBarOut.Normals;
            meshFilter.mesh = tMesh;


            MeshCollider meshColider = go.GetComponent<MeshCollider>();
            if (meshColider == null)
            {
                go.AddComponent<MeshCollider>();
            }


            for (int iVertex = 0; iVertex < frame.ArcBarOut.Vertices.Length; iVertex++)
            {
                frame.ArcBarOut._vertices4World[iVertex] = frame.ArcBarOut.Vertices[iVertex];
            }

            go.transform.localPosition = frame.ArcBarOut.PosOffset3M;

            SelfManager selfMGR = go.GetComponent<SelfManager>();
            selfMGR.OwnGameObject = frameObject;
            selfMGR.typeName = frame.ArcBarOut.TypeName;
            selfMGR.Vertices4World = frame.ArcBarOut.LineVertices;
            selfMGR.Vertices4 = frame.ArcBarOut.LineVertices;
            selfMGR.ptNumber = frame.ArcBarOut.LineVertices.Length;


            go.transform.SetParent(frameObject.transform);

            frame.ArcBarOut.AttachObject = go;
        }

        // The arc glass copies its mesh vertices into _vertices4World the same way as the bottom
        // bar and hands that array to its SelfManager.
        if (frame.ArcGlass != null)
        {
            Glass glass = frame.ArcGlass;
            GameObject go = (Instantiate(_glassPrefab) as GameObject);
            go.name = "ArcGlass-" + GetGuidHashCode();

            MeshFilter meshFilter = go.GetComponent<MeshFilter>();
            Mesh tMesh = new Mesh();
            tMesh.vertices = glass.Vertices;
            tMesh.triangles = glass.Triangles;
            tMesh.uv = glass.UVS;
            tMesh.normals = glass.Normals;
            meshFilter.mesh = tMesh;


            MeshCollider meshColider = go.GetComponent<MeshCollider>();
            if (meshColider == null)
            {
                go.AddComponent<MeshCollider>();
            }

            for (int iVertex = 0; iVertex < glass.Vertices.Length; iVertex++)
            {
                glass._vertices4World[iVertex] = glass.Vertices[iVertex];
            }


            go.transform.localPosition = glass.PosOffset3M;

            SelfManager selfMGR = go.GetComponent<SelfManager>();
            selfMGR.typeName = glass.TypeName;
            selfMGR.Vertices4World = glass._vertices4World;
            selfMGR.Vertices4 = glass.Vertices4;
            selfMGR.ptNumber = glass.Vertices4World.Length;
            // The glass points to the frame root as its owner, like the bars.
            selfMGR.OwnGameObject = frameObject;

            go.transform.SetParent(frameObject.transform);

            glass.AttachObject = go;
        }

        // The inner arc bar is built only when SecondArc is set and the bar exists; if SecondArc
        // is false it is skipped even when ArcBarIn is present.
        if (frame.SecondArc && frame.ArcBarIn != null)
        {
            GameObject go = (Instantiate(_barPrefab) as GameObject);
            go.name = frame.ArcBarIn._barPosition.ToString() + "ArcBarIn-" + GetGuidHashCode();


            MeshFilter meshFilter = go.GetComponent<MeshFilter>();
            Mesh tMesh = new Mesh();
            tMesh.vertices = frame.ArcBarIn.Vertices;
            tMesh.triangles = frame.ArcBarIn.Triangles;
            tMesh.uv = frame.ArcBarIn.UVS;
            tMesh.normals = frame.ArcBarIn.Normals;
            meshFilter.mesh = tMesh;


            MeshCollider meshColider = go.GetComponent<MeshCollider>();
            if (meshColider == null)
            {
                go.AddComponent<MeshCollider>();
            }

            for (int iVertex = 0; iVertex < frame.ArcBarIn.Vertices.Length; iVertex++)
            {
                frame.ArcBarIn._vertices4World[iVertex] = frame.ArcBarIn.Vertices[iVertex];
            }

            go.transform.localPosition = frame.ArcBarIn.PosOffset3M;

            SelfManager selfMGR = go.GetComponent<SelfManager>();
            selfMGR.OwnGameObject = frameObject;
            selfMGR.typeName = frame.ArcBarIn.TypeName;
            selfMGR.Vertices4World = frame.ArcBarIn.LineVertices;
            selfMGR.Vertices4 = frame.ArcBarIn.LineVertices;
            selfMGR.ptNumber = frame.ArcBarIn.LineVertices.Length;


            go.transform.SetParent(frameObject.transform);

            frame.ArcBarIn.AttachObject = go;
        }

        // FrameA shows its width through the horizontal-up prefab instead of the horizontal-down
        // one used by FrameCAS. The child names and the WidthMM text are handled the same way.
        if (frame.hUpInfoLabel != null)
        {
            GameObject hUpInfo = (Instantiate(_frameHUpInfoLabelPrefab) as GameObject);
            hUpInfo.name = "FrameHUp" + frame.hUpInfoLabel._infoDir.ToString();
            hUpInfo.transform.SetParent(frameObject.transform);

            for (int iVertex = 0; iVertex < hUpInfo.transform.childCount; iVertex++)
            {
                if (hUpInfo.transform.GetChild(iVertex).name == "LLine")
                {
                    LineRenderer lLR = hUpInfo.transform.GetChild(iVertex).GetComponent<LineRenderer>();
                    if (lLR != null)
                    {
                        lLR.SetPositions(frame.hUpInfoLabel.LLineArray);
                    }
                }
                else if (hUpInfo.transform.GetChild(iVertex).name == "RLine")
                {
                    LineRenderer rLR = hUpInfo.transform.GetChild(iVertex).GetComponent<LineRenderer>();
                    if (rLR != null)
                    {
                        rLR.SetPositions(frame.hUpInfoLabel.RLineArray);
                    }
                }
                else if (hUpInfo.transform.GetChild(iVertex).name == "CValue")
                {
                    hUpInfo.transform.GetChild(iVertex).transform.position = frame.hUpInfoLabel.CenterPos;
                    TextMesh textMesh = hUpInfo.transform.GetChild(iVertex).GetComponent<TextMesh>();
                    if (textMesh != null)
                    {
                        VirtualCCHelper.UpdateTextSize(textMesh, frame.hUpInfoLabel._infoType);
                        float roundedLength = VirtualCCHelper.RoundMM(frame.WidthMM);
                        textMesh.text = roundedLength.ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
            }

            frame.hUpInfoLabel.AttachObject = hUpInfo;
        }

        // The vertical label is built as in AddFrameCAS and shows HeightMM.
        if (frame.vRightInfoLabel != null)
        {
            GameObject vRightInfo = (Instantiate(_frameVRightInfoLabelPrefab) as GameObject);
            vRightInfo.name = "Frame" + frame.vRightInfoLabel._infoDir.ToString();
            vRightInfo.transform.SetParent(frameObject.transform);

            for (int iVertex = 0; iVertex < vRightInfo.transform.childCount; iVertex++)
            {
                if (vRightInfo.transform.GetChild(iVertex).name == "TLine")
                {
                    LineRenderer tLR = vRightInfo.transform.GetChild(iVertex).GetComponent<LineRenderer>();
                    if (tLR != null)
                    {
                        tLR.SetPositions(frame.vRightInfoLabel.TLineArray);
                    }
                }
                else if (vRightInfo.transform.GetChild(iVertex).name == "BLine")
                {
                    LineRenderer bLR = vRightInfo.transform.GetChild(iVertex).GetComponent<LineRenderer>();
                    if (bLR != null)
                    {
                        bLR.SetPositions(frame.vRightInfoLabel.BLineArray);
                    }
                }
                else if (vRightInfo.transform.GetChild(iVertex).name == "CValue")
                {
                    vRightInfo.transform.GetChild(iVertex).transform.position = frame.vRightInfoLabel.CenterPos;
                    TextMesh textMesh = vRightInfo.transform.GetChild(iVertex).GetComponent<TextMesh>();
                    if (textMesh != null)
                    {
                        VirtualCCHelper.UpdateTextSize(textMesh, frame.vRightInfoLabel._infoType);
                        float roundedLength = VirtualCCHelper.RoundMM(frame.HeightMM);
                        textMesh.text = roundedLength.ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
            }

            frame.vRightInfoLabel.AttachObject = vRightInfo;
        }

        // Join-side flags are cleared exactly as for FrameCAS.
        if (frameParameter.FrmJoinPos == FrameJoinPos.Left)
        {
            frame.vRightShow = false;
            frame.UpdateInfo();

            if (parentFrame != null)
            {
                parentFrame.vLeftShow = false;
                parentFrame.UpdateInfo();
            }
        }
        else if (frameParameter.FrmJoinPos == FrameJoinPos.Right)
        {
            frame.vLeftShow = false;
            frame.UpdateInfo();

            if (parentFrame != null)
            {
                parentFrame.vRightShow = false;
                parentFrame.UpdateInfo();
            }
        }

        // Registers the finished root last, as in AddFrameCAS.
        UpdateStactReleation(_id, frameObject, frame);
    }
}
