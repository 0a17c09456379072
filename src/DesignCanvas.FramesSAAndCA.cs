/*
 * Builds the scene objects for two kinds of frame model, FrameSA and FrameCA, with the same steps.
 * Each method constructs the model with Straight45 bar joins and calls CalFrame to compute its
 * geometry. It then creates an empty root GameObject, registers it through UpdateBoTreeAndPos, and
 * links the frame to the object named by DependOnID. Next it clones prefabs for each bar,
 * dimension label and brick wall, parenting every clone under the root. It then hides the vertical
 * label on the side shared with the neighbour, and finishes with UpdateStactReleation. The two
 * methods differ only in the arc bar (SA only), bar naming, top-bar data and the top-height label
 * (CA only).
 */
using FairyGUI;

using Assets.Scripts.Comm;

using UnityEngine;

using Vectrosity;

partial class DesignCanvas : MonoBehaviour
{
    /// <summary>
    /// Every part object is read from the model's arrays after CalFrame, so later steps rely on the
    /// earlier ones having run in order; the frame model is tied to its scene objects through the
    /// AttachObject fields set along the way.
    /// </summary>
    private void AddFrameSA(FrameParameter frameParameter, int _id)
        {
            // Both frame kinds use the Straight45 bar join type; changing it here affects only SA
            // frames.
            FrameSA frame = new FrameSA(frameParameter, BarJoinType.Straight45);

            // CalFrame must run before anything below, because the bar lists, vertex arrays, label
            // line arrays and sizes are read from the frame afterwards.
            frame.CalFrame();

            var frameObject = new GameObject();

            // The root object is still unnamed and empty here; UpdateBoTreeAndPos receives it
            // before any child part is added.
            UpdateBoTreeAndPos(frameParameter, _id, frameObject);

            // near stays null when DependOnID is negative or the join type is none of the five
            // handled below; the label-hiding step then updates only this frame.
            Frame near = null;
            if (frameParameter.DependOnID >= 0)
            {
                if (frameParameter.FrmJoinType == FrameJoinType.WithOutFrameCorner
                    || frameParameter.FrmJoinType == FrameJoinType.WithFrameCorner)
                {
                    // For the two corner join types the id is resolved as a CornerBarGroup; the
                    // new frame joins its FrameList and its ParentFrame becomes the neighbour.
                    CornerBarGroup cornerBarGroup = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as CornerBarGroup;
                    cornerBarGroup.FrameList.Add(frame);
                    near = cornerBarGroup.ParentFrame;
                }
                else if (frameParameter.FrmJoinType == FrameJoinType.SeparationWithJoin
                    || frameParameter.FrmJoinType == FrameJoinType.MiddleInFrame
                    || frameParameter.FrmJoinType == FrameJoinType.SeparationWithOutJoin)
                {
                    // For the separation and middle join types the id is resolved as a JoinBar
                    // instead; the variable name is reused but holds a JoinBar.
                    JoinBar cornerBarGroup = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as JoinBar;
                    cornerBarGroup.FrameList.Add(frame);
                    near = cornerBarGroup.ParentFrame;
                }
            }

            frameObject.name = "FrameSA";

            // AttachObject links the model to its root object, so the model can reach its scene
            // object later.
            frame.AttachObject = frameObject;
            // Only the SA frame has an arc bar; it gets its own object built the same way as the
            // straight bars below.
            if (frame.ArcBar != null)
            {
                // The bar prefab must carry a MeshFilter and a SelfManager, since both are used
                // below without a null check.
                var arcBarObj = Instantiate(_barPrefab) as GameObject;
                arcBarObj.name = frame.ArcBar._barPosition.ToString()+"ArcBar";
                var barMesh = arcBarObj.GetComponent<MeshFilter>();
                // A new Mesh is created per bar, so no two bars share geometry.
                var mesh = new Mesh();
                mesh.vertices = frame.ArcBar.Vertices;
                mesh.triangles = frame.ArcBar.Triangles;
                mesh.uv = frame.ArcBar.UVS;
                mesh.normals = frame.ArcBar.Normals;
                barMesh.mesh = mesh;

                var arcBarMeshCollider = arcBarObj.GetComponent<MeshCollider>();

                // A collider is added only when the prefab lacks one, so a bar never ends up with
                // two.
                if (arcBarMeshCollider == null)
                {
                    arcBarObj.AddComponent<MeshCollider>();
                }

                // Copies each vertex into _vertices4World by index; that array must be at least as
                // long as Vertices, e.g. 8 vertices fill indices 0 to 7.
                for (int n = 0; n < frame.ArcBar.Vertices.Length; n++)
                {
                    frame.ArcBar._vertices4World[n] = frame.ArcBar.Vertices[n];
                }

                // The position is set while the object is still unparented, and SetParent below
                // keeps the world position by default. PosOffset3M therefore acts as a world
                // position, and the local position is recomputed relative to frameObject.
                arcBarObj.transform.localPosition = frame.ArcBar.PosOffset3M;

                // For the arc bar, SelfManager gets the bar's TypeName, and LineVertices serve as
                // both the world and local point arrays, with ptNumber equal to their count.
                SelfManager selfManager = arcBarObj.GetComponent<SelfManager>();
                selfManager.OwnGameObject = frameObject;
                selfManager.typeName = frame.ArcBar.TypeName;
                selfManager.Vertices4World = frame.ArcBar.LineVertices;
                selfManager.Vertices4 = frame.ArcBar.LineVertices;
                selfManager.ptNumber = frame.ArcBar.LineVertices.Length;

                arcBarObj.transform.SetParent(frameObject.transform);

                frame.ArcBar.AttachObject = arcBarObj;
            }

            if (frame.FrameBarList != null)
            {
                // Straight bars are built one by one; each object is named after its bar position.
                frame.FrameBarList.ForEach(x =>
                {
                    var barObj = Instantiate(_barPrefab) as GameObject;
                    barObj.name = x._barPosition.ToString();
                    var barMesh = barObj.GetComponent<MeshFilter>();
                    var mesh = new Mesh();
                    mesh.vertices = x.Vertices;
                    mesh.triangles = x.Triangles;
                    mesh.uv = x.UVS;
                    mesh.normals = x.Normals;
                    barMesh.mesh = mesh;

                    var meshCollider = barObj.GetComponent<MeshCollider>();

                    if (meshCollider == null)
                    {
                        barObj.AddComponent<MeshCollider>();
                    }

                    for (int n = 0; n < x.Vertices.Length; n++)
                    {
                        x._vertices4World[n] = x.Vertices[n];
                    }

                    barObj.transform.localPosition = x.PosOffset3M;

                    SelfManager selfManager = barObj.GetComponent<SelfManager>();
                    selfManager.OwnGameObject = frameObject;
                    // Straight bars use their position name as typeName and the copied
                    // _vertices4World as the world points, while ptNumber comes from the
                    // Vertices4World property.
                    selfManager.typeName = x._barPosition.ToString();
                    selfManager.Vertices4World = x._vertices4World;
                    selfManager.Vertices4 = x.Vertices4;
                    selfManager.ptNumber = x.Vertices4World.Length;

                    barObj.transform.SetParent(frameObject.transform);

                    x.AttachObject = barObj;
                });
            }

            // The horizontal label shows the frame width and is parented before its children are
            // filled in.
            if (frame.hDownInfoLabel != null)
            {
                var hdownInfoLabelObj = Instantiate(_frameHDownInfoLabelPrefab) as GameObject;
                hdownInfoLabelObj.name = "Frame" + frame.hDownInfoLabel._infoDir.ToString();
                hdownInfoLabelObj.transform.SetParent(frameObject.transform);

                // Children are matched by name: LLine and RLine get their line points, CValue gets
                // position and text. Other children are ignored, and a child without the expected
                // component is skipped.
                for (int n = 0; n < hdownInfoLabelObj.transform.childCount; n++)
                {
                    if (hdownInfoLabelObj.transform.GetChild(n).name == "LLine")
                    {
                        var lLine = hdownInfoLabelObj.transform.GetChild(n).GetComponent<LineRenderer>();

                        if (lLine != null)
                        {
                            lLine.SetPositions(frame.hDownInfoLabel.LLineArray);
                        }
                    }
                    else if (hdownInfoLabelObj.transform.GetChild(n).name == "RLine")
                    {
                        var rLine = hdownInfoLabelObj.transform.GetChild(n).GetComponent<LineRenderer>();

                        if (rLine != null)
                        {
                            rLine.SetPositions(frame.hDownInfoLabel.RLineArray);
                        }
                    }
                    else if (hdownInfoLabelObj.transform.GetChild(n).name == "CValue")
                    {
                        // The value text is placed by world position, unlike the bars, which are
                        // placed before parenting.
                        hdownInfoLabelObj.transform.GetChild(n).transform.position = frame.hDownInfoLabel.CenterPos;

                        var cValue = hdownInfoLabelObj.transform.GetChild(n).GetComponent<TextMesh>();

                        if (cValue != null)
                        {
                            VirtualCCHelper.UpdateTextSize(cValue, frame.hDownInfoLabel._infoType);
                            // The width is rounded by RoundMM and formatted with the MMAccuracy
                            // format string.
                            var v = VirtualCCHelper.RoundMM(frame.WidthMM);
                            cValue.text = v.ToString(VirtualCCHelper.MMAccuracy);
                        }
                    }
                }

                frame.hDownInfoLabel.AttachObject = hdownInfoLabelObj;
            }

            // The vertical label mirrors the horizontal one but uses TLine and BLine children and
            // shows HeightMM.
            if (frame.vRightInfoLabel != null)
            {
                var vrigthInfoLabelObj = Instantiate(_frameVRightInfoLabelPrefab) as GameObject;
                vrigthInfoLabelObj.name = "Frame" + frame.vRightInfoLabel._infoDir.ToString();
                vrigthInfoLabelObj.transform.SetParent(frameObject.transform);

                for (int n = 0; n < vrigthInfoLabelObj.transform.childCount; n++)
                {
                    if (vrigthInfoLabelObj.transform.GetChild(n).name == "TLine")
                    {
                        var tLine = vrigthInfoLabelObj.transform.GetChild(n).GetComponent<LineRenderer>();

                        if (tLine != null)
                        {
                            tLine.SetPositions(frame.vRightInfoLabel.TLineArray);
                        }
                    }
                    else if (vrigthInfoLabelObj.transform.GetChild(n).name == "BLine")
                    {
                        var bLine = vrigthInfoLabelObj.transform.GetChild(n).GetComponent<LineRenderer>();

                        if (bLine != null)
                        {
                            bLine.SetPositions(frame.vRightInfoLabel.BLineArray);
                        }
                    }
                    else if (vrigthInfoLabelObj.transform.GetChild(n).name == "CValue")
                    {
                        vrigthInfoLabelObj.transform.GetChild(n).transform.position = frame.vRightInfoLabel.CenterPos;

                        var cValue = vrigthInfoLabelObj.transform.GetChild(n).GetComponent<TextMesh>();

                        if (cValue != null)
                        {
                            VirtualCCHelper.UpdateTextSize(cValue, frame.vRightInfoLabel._infoType);

                            var v = VirtualCCHelper.RoundMM(frame.HeightMM);

                            cValue.text = v.ToString(VirtualCCHelper.MMAccuracy);
                        }
                    }
                }

                frame.vRightInfoLabel.AttachObject = vrigthInfoLabelObj;
            }

            // The brick wall is parented before its position is set, so local zero puts it exactly
            // at the root's origin. It gets no normals, no collider and no typeName.
            if (frame.brickWall != null)
            {
                var brickWallObj = Instantiate(_brickWallPrefab) as GameObject;
                brickWallObj.name = "BrickWall";
                brickWallObj.transform.SetParent(frameObject.transform);

                var barMesh = brickWallObj.GetComponent<MeshFilter>();
                var mesh = new Mesh();
                mesh.vertices = frame.brickWall.Vertices;
                mesh.triangles = frame.brickWall.Triangles;
                mesh.uv = frame.brickWall.UVS;
                barMesh.mesh = mesh;

                for (int n = 0; n < frame.brickWall.Vertices.Length; n++)
                {
                    frame.brickWall._vertices4World[n] = frame.brickWall.Vertices[n];
                }

                brickWallObj.transform.localPosition = Vector3.zero;

                SelfManager selfManager = brickWallObj.GetComponent<SelfManager>();
                selfManager.Vertices4World = frame.brickWall._vertices4World;
                selfManager.Vertices4 = frame.brickWall.Vertices4;
                selfManager.ptNumber = frame.brickWall.Vertices4World.Length;
                selfManager.OwnGameObject = frameObject;

                frame.brickWall.AttachObject = brickWallObj;
            }

            // When joined on the left, this frame's right vertical label and the neighbour's left
            // one are hidden; a Right join does the opposite. Each frame's UpdateInfo runs after
            // its flag changes, and other join positions leave both labels shown.
            if (frameParameter.FrmJoinPos == FrameJoinPos.Left)
            {
                frame.vRightShow = false;

                frame.UpdateInfo();

                if (near != null)
                {
                    near.vLeftShow = false;

                    near.UpdateInfo();
                }
            }
            else if (frameParameter.FrmJoinPos == FrameJoinPos.Right)
            {
                frame.vLeftShow = false;

                frame.UpdateInfo();

                if (near != null)
                {
                    near.vRightShow = false;

                    near.UpdateInfo();
                }
            }

            // Called last, once every part object is attached under frameObject.
            UpdateStactReleation(_id, frameObject, frame);

        }

    /// <summary>
    /// Follows the AddFrameSA steps for a FrameCA model. It has no arc bar, gives its bar objects a
    /// suffixed name, gives the top bar line-vertex data, and adds a top-height label.
    /// </summary>
    private void AddFrameCA(FrameParameter frameParameter, int _id)
    {
        var frame = new FrameCA(frameParameter, BarJoinType.Straight45);

        frame.CalFrame();

        var frameObject = new GameObject();

        UpdateBoTreeAndPos(frameParameter, _id, frameObject);

        Frame near = null;
        if (frameParameter.DependOnID >= 0)
        {
            if (frameParameter.FrmJoinType == FrameJoinType.WithOutFrameCorner
                || frameParameter.FrmJoinType == FrameJoinType.WithFrameCorner)
            {
                CornerBarGroup cornerBarGroup = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as CornerBarGroup;
                cornerBarGroup.FrameList.Add(frame);
                near = cornerBarGroup.ParentFrame;
            }
            else if (frameParameter.FrmJoinType == FrameJoinType.SeparationWithJoin
                || frameParameter.FrmJoinType == FrameJoinType.MiddleInFrame
                || frameParameter.FrmJoinType == FrameJoinType.SeparationWithOutJoin)
            {
                JoinBar cornerBarGroup = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as JoinBar;
                cornerBarGroup.FrameList.Add(frame);
                near = cornerBarGroup.ParentFrame;
            }
        }

        frameObject.name = "FrameCA";

        frame.AttachObject = frameObject;

        if (frame.FrameBarList != null)
        {
            frame.FrameBarList.ForEach(x =>
            {
                var barObj = Instantiate(_barPrefab) as GameObject;
                // Bar names get a hyphen and the value from GetGuidHashCode after the position,
                // unlike the SA bars, which use the position alone.
                barObj.name = x._barPosition.ToString() + "-" + GetGuidHashCode();
                var barMesh = barObj.GetComponent<MeshFilter>();
                var mesh = new Mesh();
                mesh.vertices = x.Vertices;
                mesh.triangles = x.Triangles;
                mesh.uv = x.UVS;
                mesh.normals = x.Normals;
                barMesh.mesh = mesh;

                var meshCollider = barObj.GetComponent<MeshCollider>();

                if (meshCollider == null)
                {
                    barObj.AddComponent<MeshCollider>();
                }

                for (int n = 0; n < x.Vertices.Length; n++)
                {
                    x._vertices4World[n] = x.Vertices[n];
                }

                barObj.transform.localPosition = x.PosOffset3M;

                SelfManager selfManager = barObj.GetComponent<SelfManager>();
                selfManager.OwnGameObject = frameObject;
                // The Top bar is handled like the SA arc bar, with TypeName and LineVertices for
                // both point arrays. Every other position uses its name and the copied
                // _vertices4World.
                if (x._barPosition == BarPosition.Top)
                {
                    selfManager.typeName = x.TypeName;
                    selfManager.Vertices4World = x.LineVertices;
                    selfManager.Vertices4 = x.LineVertices;
                    selfManager.ptNumber = x.LineVertices.Length;
                }
                else
                {
                    selfManager.typeName = x._barPosition.ToString();
                    selfManager.Vertices4World = x._vertices4World;
                    selfManager.Vertices4 = x.Vertices4;
                    selfManager.ptNumber = x.Vertices4World.Length;
                }

                barObj.transform.SetParent(frameObject.transform);

                x.AttachObject = barObj;
            });
        }

        if (frame.hDownInfoLabel != null)
        {
            var hdownInfoLabelObj = Instantiate(_frameHDownInfoLabelPrefab) as GameObject;
            hdownInfoLabelObj.name = "Frame" + frame.hDownInfoLabel._infoDir.ToString();
            hdownInfoLabelObj.transform.SetParent(frameObject.transform);

            for (int n = 0; n < hdownInfoLabelObj.transform.childCount; n++)
            {
                if (hdownInfoLabelObj.transform.GetChild(n).name == "LLine")
                {
                    var lLine = hdownInfoLabelObj.transform.GetChild(n).GetComponent<LineRenderer>();

                    if (lLine != null)
                    {
                        lLine.SetPositions(frame.hDownInfoLabel.LLineArray);
                    }
                }
                else if (hdownInfoLabelObj.transform.GetChild(n).name == "RLine")
                {
                    var rLine = hdownInfoLabelObj.transform.GetChild(n).GetComponent<LineRenderer>();

                    if (rLine != null)
                    {
                        rLine.SetPositions(frame.hDownInfoLabel.RLineArray);
                    }
                }
                else if (hdownInfoLabelObj.transform.GetChild(n).name == "CValue")
                {
                    hdownInfoLabelObj.transform.GetChild(n).transform.position = frame.hDownInfoLabel.CenterPos;

                    var cValue = hdownInfoLabelObj.transform.GetChild(n).GetComponent<TextMesh>();

                    if (cValue != null)
                    {
                        VirtualCCHelper.UpdateTextSize(cValue, frame.hDownInfoLabel._infoType);
                        var v = VirtualCCHelper.RoundMM(frame.WidthMM);
                        cValue.text = v.ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
            }

            frame.hDownInfoLabel.AttachObject = hdownInfoLabelObj;
        }

        if (frame.vRightInfoLabel != null)
        {
            var vrigthInfoLabelObj = Instantiate(_frameVRightInfoLabelPrefab) as GameObject;
            vrigthInfoLabelObj.name = "Frame" + frame.vRightInfoLabel._infoDir.ToString();
            vrigthInfoLabelObj.transform.SetParent(frameObject.transform);

            for (int n = 0; n < vrigthInfoLabelObj.transform.childCount; n++)
            {
                if (vrigthInfoLabelObj.transform.GetChild(n).name == "TLine")
                {
                    var tLine = vrigthInfoLabelObj.transform.GetChild(n).GetComponent<LineRenderer>();

                    if (tLine != null)
                    {
                        tLine.SetPositions(frame.vRightInfoLabel.TLineArray);
                    }
                }
                else if (vrigthInfoLabelObj.transform.GetChild(n).name == "BLine")
                {
                    var bLine = vrigthInfoLabelObj.transform.GetChild(n).GetComponent<LineRenderer>();

                    if (bLine != null)
                    {
                        bLine.SetPositions(frame.vRightInfoLabel.BLineArray);
                    }
                }
                else if (vrigthInfoLabelObj.transform.GetChild(n).name == "CValue")
                {
                    vrigthInfoLabelObj.transform.GetChild(n).transform.position = frame.vRightInfoLabel.CenterPos;

                    var cValue = vrigthInfoLabelObj.transform.GetChild(n).GetComponent<TextMesh>();

                    if (cValue != null)
                    {
                        VirtualCCHelper.UpdateTextSize(cValue, frame.vRightInfoLabel._infoType);

                        var v = VirtualCCHelper.RoundMM(frame.HeightMM);

                        cValue.text = v.ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
            }

            frame.vRightInfoLabel.AttachObject = vrigthInfoLabelObj;
        }

        // Only the CA frame builds this label; it uses the same TLine, BLine and CValue child
        // names as the vertical label but shows ArcHeightMM.
        if (frame.vTopHeightInfoLabel != null)
        {
            var vtopHeightInfoLabelObj = Instantiate(_frameTopHeightInfoLabelPrefab) as GameObject;
            vtopHeightInfoLabelObj.name = "FrameTopHeightInfoLabel";
            vtopHeightInfoLabelObj.transform.SetParent(frameObject.transform);

            for (int n = 0; n < vtopHeightInfoLabelObj.transform.childCount; n++)
            {
                if (vtopHeightInfoLabelObj.transform.GetChild(n).name == "TLine")
                {
                    var tLine = vtopHeightInfoLabelObj.transform.GetChild(n).GetComponent<LineRenderer>();

                    if (tLine != null)
                    {
                        tLine.SetPositions(frame.vTopHeightInfoLabel.TLineArray);
                    }
                }
                else if (vtopHeightInfoLabelObj.transform.GetChild(n).name == "BLine")
                {
                    var bLine = vtopHeightInfoLabelObj.transform.GetChild(n).GetComponent<LineRenderer>();

                    if (bLine != null)
                    {
                        bLine.SetPositions(frame.vTopHeightInfoLabel.BLineArray);
                    }
                }
                else if (vtopHeightInfoLabelObj.transform.GetChild(n).name == "CValue")
                {
                    vtopHeightInfoLabelObj.transform.GetChild(n).transform.position = frame.vTopHeightInfoLabel.CenterPos;

                    var cValue = vtopHeightInfoLabelObj.transform.GetChild(n).GetComponent<TextMesh>();

                    if (cValue != null)
                    {
                        VirtualCCHelper.UpdateTextSize(cValue, frame.vTopHeightInfoLabel._infoType);

                        // The arc height is rounded and formatted the same way as width and
                        // height, so all three labels show the same precision.
                        var v = VirtualCCHelper.RoundMM(frame.ArcHeightMM);

                        cValue.text = v.ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
            }

            frame.vTopHeightInfoLabel.AttachObject = vtopHeightInfoLabelObj;
        }

        // Brick wall setup matches the SA case: parented first, placed at local zero, with no
        // normals or collider.
        if (frame.brickWall != null)
        {
            var brickWallObj = Instantiate(_brickWallPrefab) as GameObject;
            brickWallObj.name = "BrickWall";
            brickWallObj.transform.SetParent(frameObject.transform);

            var barMesh = brickWallObj.GetComponent<MeshFilter>();
            var mesh = new Mesh();
            mesh.vertices = frame.brickWall.Vertices;
            mesh.triangles = frame.brickWall.Triangles;
            mesh.uv = frame.brickWall.UVS;
            barMesh.mesh = mesh;

            for (int n = 0; n < frame.brickWall.Vertices.Length; n++)
            {
                frame.brickWall._vertices4World[n] = frame.brickWall.Vertices[n];
            }

            brickWallObj.transform.localPosition = Vector3.zero;

            SelfManager selfManager = brickWallObj.GetComponent<SelfManager>();
            selfManager.Vertices4World = frame.brickWall._vertices4World;
            selfManager.Vertices4 = frame.brickWall.Vertices4;
            selfManager.ptNumber = frame.brickWall.Vertices4World.Length;
            selfManager.OwnGameObject = frameObject;

            frame.brickWall.AttachObject = brickWallObj;
        }

        // The same join-side label hiding as in AddFrameSA; with no neighbour, only this frame is
        // updated.
        if (frameParameter.FrmJoinPos == FrameJoinPos.Left)
        {
            frame.vRightShow = false;

            frame.UpdateInfo();

            if (near != null)
            {
                near.vLeftShow = false;

                near.UpdateInfo();
            }
        }
        else if (frameParameter.FrmJoinPos == FrameJoinPos.Right)
        {
            frame.vLeftShow = false;

            frame.UpdateInfo();

            if (near != null)
            {
                near.vRightShow = false;

                near.UpdateInfo();
            }
        }

        // As in AddFrameSA, this runs after every part and label has been attached.
        UpdateStactReleation(_id, frameObject, frame);
    }
}
