/*
 * Builds the scene objects for a newly added window frame. A frame model first computes its
 * geometry; then each bar, dimension label and optional brick wall becomes a child GameObject of
 * one empty frame object, with meshes filled from the model's vertex, triangle, UV and normal
 * arrays. Each created child is stored back on its model part through AttachObject, and its
 * SelfManager gets the owning frame object and the part's vertex arrays. A frame attached to a
 * corner group or join bar is added to that host's FrameList, and a vertical label on the new
 * frame and on the host's parent frame may be switched off. The unfilled-corner path repeats the
 * normal one without top and left labels and adds up to four corner objects through AddFrameUC.
 */
using Assets.Scripts;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using DestMath;
using FairyGUI;
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Object;

internal partial class DesignCanvas : MonoBehaviour
{
    /// <summary>
    /// Creates the model and scene objects of an ordinary frame in a fixed order: compute geometry,
    /// register topology, link to a host, build bars, labels and wall, hide the top and left
    /// labels, apply the join side, and finally set visibility and stacking through
    /// UpdateStactReleation once every child exists.
    /// </summary>
    private void AddFrameNormal(FrameParameter frameParameter, int _id)
    {
        // The bar join type is fixed to Straight45 here, whatever the parameter holds.
        Frame frm = new Frame(frameParameter, BarJoinType.Straight45);
        // CalFrame runs before anything below reads FrameBarList, the info labels, brickWall,
        // WidthMM or HeightMM, since all scene objects are built from what those members hold
        // afterwards.
        frm.CalFrame();
        // Empty root for the whole frame; its default name is replaced further down, and every
        // bar, label and wall is parented to it.
        GameObject frameObject = new GameObject();

        //更新框的拓扑信息
        UpdateBoTreeAndPos(frameParameter, _id, frameObject);

        //更新关联信息
        Frame parentFrm = null;// 框可以依附在 拐角或 挂角或框栏上
        // A negative DependOnID marks a frame with no host. parentFrm then stays null, and the
        // join-side step below changes only the new frame's own flags.
        if (frameParameter.DependOnID >= 0)
        {
            // Both corner join types look up a CornerBarGroup by id. The new frame is appended to
            // its FrameList, and that group's ParentFrame becomes the frame whose label flags may
            // change below.
            if (frameParameter.FrmJoinType == FrameJoinType.WithOutFrameCorner || frameParameter.FrmJoinType == FrameJoinType.WithFrameCorner)
            {
                CornerBarGroup cornerBarG = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as CornerBarGroup;
                cornerBarG.FrameList.Add(frm);
                parentFrm = cornerBarG.ParentFrame;
            }
            else
            if (frameParameter.FrmJoinType == FrameJoinType.SeparationWithJoin
                || frameParameter.FrmJoinType == FrameJoinType.MiddleInFrame
                || frameParameter.FrmJoinType == FrameJoinType.SeparationWithOutJoin)
            {
                // The two separation types and MiddleInFrame use a JoinBar as host instead. Any
                // other join type leaves the frame unregistered with a host and parentFrm null,
                // even when DependOnID is set.
                JoinBar joinB = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as JoinBar;
                joinB.FrameList.Add(frm);
                parentFrm = joinB.ParentFrame;
            }
        }

        frameObject.name = "Frame";
        // Links the model to its scene root so later code can reach the GameObject from the Frame.
        frm.AttachObject = frameObject;

        //创建框弶
        if (frm.FrameBarList != null)
        {
            // One prefab instance per bar; each bar's mesh, collider, vertex arrays and
            // SelfManager are filled the same way.
            frm.FrameBarList.ForEach(x =>
            {
                GameObject barObject = Instantiate(_barPrefab) as GameObject;
                // The GetGuidHashCode suffix gives sibling bars that share a bar position distinct
                // object names. The unfilled-corner path does not add this suffix.
                barObject.name = x._barPosition.ToString() + "-"+ GetGuidHashCode();

                MeshFilter mF = barObject.GetComponent<MeshFilter>();
                // A new Mesh per bar. Vertices are assigned before triangles because Unity checks
                // triangle indices against the vertex count the mesh already holds.
                Mesh mesh = new Mesh(); 
                mesh.vertices = x.Vertices;
                mesh.triangles = x.Triangles;
                mesh.uv = x.UVS;
                mesh.normals = x.Normals;
                mF.mesh = mesh;
                MeshCollider mC = barObject.GetComponent<MeshCollider>();
                // A collider is added only when the prefab has none; an existing MeshCollider is
                // left as it is.
                if (mC == null)
                {
                    barObject.AddComponent<MeshCollider>();
                }

                // Copies element by element into the bar's existing _vertices4World array, which
                // must be at least as long as Vertices. The values copied are the mesh vertices as
                // given, with no position offset applied.
                for (int i = 0; i < x.Vertices.Length; i++)
                {
                    x._vertices4World[i] = x.Vertices[i];
                } 

                // The bar has no parent yet, so this sets its world position. SetParent below
                // keeps world position by default, so the bar sits at PosOffset3M relative to the
                // frame root only while that root is at the origin with identity rotation and
                // scale.
                barObject.transform.localPosition = x.PosOffset3M;

                SelfManager se = barObject.GetComponent<SelfManager>();
                se.OwnGameObject = frameObject;//赋于父级
                se.typeName = x._barPosition.ToString();
                // SelfManager receives the same array instance the bar model holds, so later
                // writes into _vertices4World are seen through both.
                se.Vertices4World = x._vertices4World;
                se.Vertices4 = x.Vertices4;
                // The point count is read from the Vertices4World property, not from the
                // _vertices4World array assigned just above.
                se.ptNumber = x.Vertices4World.Length;

                barObject.transform.SetParent(frameObject.transform);

                // Storing the GameObject on the bar lets code that starts from the model reach the
                // scene object.
                x.AttachObject = barObject;
            });
        }

        //下标注信息
        if (frm.hDownInfoLabel != null)
        {
            // The bottom label comes from a prefab whose direct children are matched by name:
            // LLine and RLine get line points, and CValue gets position and text.
            GameObject hDoInfoLabel = Instantiate(_frameHDownInfoLabelPrefab) as GameObject;
            hDoInfoLabel.name = "Frame" + frm.hDownInfoLabel._infoDir.ToString();//下标注
            hDoInfoLabel.transform.SetParent(frameObject.transform);
            // Only direct children are scanned, and any child with another name is left as the
            // prefab built it.
            for (int i = 0; i < hDoInfoLabel.transform.childCount; i++)
            {
                if (hDoInfoLabel.transform.GetChild(i).name == "LLine")
                {
                    LineRenderer lr = hDoInfoLabel.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        // LineRenderer.SetPositions uses only as many entries as the renderer's
                        // positionCount, so the prefab's line must already have the matching point
                        // count.
                        lr.SetPositions(frm.hDownInfoLabel.LLineArray);
                    }
                }
                else if (hDoInfoLabel.transform.GetChild(i).name == "RLine")
                {
                    LineRenderer lr = hDoInfoLabel.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(frm.hDownInfoLabel.RLineArray);
                    }
                }
                else if (hDoInfoLabel.transform.GetChild(i).name == "CValue")
                {
                    // Set after parenting through transform.position, so CenterPos is taken as a
                    // world position, not an offset within the label.
                    hDoInfoLabel.transform.GetChild(i).transform.position = frm.hDownInfoLabel.CenterPos;
                    TextMesh tM = hDoInfoLabel.transform.GetChild(i).GetComponent<TextMesh>();
                    if (tM != null)
                    {
                        VirtualCCHelper.UpdateTextSize(tM, frm.hDownInfoLabel._infoType);
                        // A horizontal label shows the frame width, rounded by RoundMM and
                        // formatted with the MMAccuracy format string.
                        tM.text = VirtualCCHelper.RoundMM(frm.WidthMM).ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
                else
                {

                }
            }

            frm.hDownInfoLabel.AttachObject = hDoInfoLabel;
        }

        //右标注信息
        if (frm.vRightInfoLabel != null)
        {
            // The right label uses the vertical prefab, whose line children are TLine and BLine,
            // and shows HeightMM instead of the width.
            GameObject vRiInfoLabel = Instantiate(_frameVRightInfoLabelPrefab) as GameObject;
            vRiInfoLabel.name = "Frame" + frm.vRightInfoLabel._infoDir.ToString();//右标注
            vRiInfoLabel.transform.SetParent(frameObject.transform);
            for (int i = 0; i < vRiInfoLabel.transform.childCount; i++)
            {
                if (vRiInfoLabel.transform.GetChild(i).name == "TLine")
                {
                    LineRenderer lr = vRiInfoLabel.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(frm.vRightInfoLabel.TLineArray);
                    }
                }
                else if (vRiInfoLabel.transform.GetChild(i).name == "BLine")
                {
                    LineRenderer lr = vRiInfoLabel.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(frm.vRightInfoLabel.BLineArray);
                    }
                }
                else if (vRiInfoLabel.transform.GetChild(i).name == "CValue")
                {
                    vRiInfoLabel.transform.GetChild(i).transform.position = frm.vRightInfoLabel.CenterPos;
                    TextMesh tM = vRiInfoLabel.transform.GetChild(i).GetComponent<TextMesh>();
                    if (tM != null)
                    {
                        VirtualCCHelper.UpdateTextSize(tM, frm.vRightInfoLabel._infoType);
                        tM.text = VirtualCCHelper.RoundMM(frm.HeightMM).ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
                else
                {

                }
            }

            frm.vRightInfoLabel.AttachObject = vRiInfoLabel;
        }

        //上标注信息
        if (frm.hUpInfoLabel != null)
        {
            // The top label reuses the bottom-label prefab and child names, and likewise shows the
            // width.
            GameObject hDoInfoLabel = Instantiate(_frameHDownInfoLabelPrefab) as GameObject;
            hDoInfoLabel.name = "Frame" + frm.hUpInfoLabel._infoDir.ToString();//上标注
            hDoInfoLabel.transform.SetParent(frameObject.transform);
            for (int i = 0; i < hDoInfoLabel.transform.childCount; i++)
            {
                if (hDoInfoLabel.transform.GetChild(i).name == "LLine")
                {
                    LineRenderer lr = hDoInfoLabel.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(frm.hUpInfoLabel.LLineArray);
                    }
                }
                else if (hDoInfoLabel.transform.GetChild(i).name == "RLine")
                {
                    LineRenderer lr = hDoInfoLabel.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(frm.hUpInfoLabel.RLineArray);
                    }
                }
                else if (hDoInfoLabel.transform.GetChild(i).name == "CValue")
                {
                    hDoInfoLabel.transform.GetChild(i).transform.position = frm.hUpInfoLabel.CenterPos;
                    TextMesh tM = hDoInfoLabel.transform.GetChild(i).GetComponent<TextMesh>();
                    if (tM != null)
                    {
                        VirtualCCHelper.UpdateTextSize(tM, frm.hUpInfoLabel._infoType);
                        tM.text = VirtualCCHelper.RoundMM(frm.WidthMM).ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
                else
                {

                }
            }

            frm.hUpInfoLabel.AttachObject = hDoInfoLabel;
        }

        //左标注信息
        if (frm.vLeftInfoLabel != null)
        {
            // The left label reuses the right-label prefab and shows the height.
            GameObject vRiInfoLabel = Instantiate(_frameVRightInfoLabelPrefab) as GameObject;
            vRiInfoLabel.name = "Frame" + frm.vLeftInfoLabel._infoDir.ToString();//左标注
            vRiInfoLabel.transform.SetParent(frameObject.transform);
            for (int i = 0; i < vRiInfoLabel.transform.childCount; i++)
            {
                if (vRiInfoLabel.transform.GetChild(i).name == "TLine")
                {
                    LineRenderer lr = vRiInfoLabel.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(frm.vLeftInfoLabel.TLineArray);
                    }
                }
                else if (vRiInfoLabel.transform.GetChild(i).name == "BLine")
                {
                    LineRenderer lr = vRiInfoLabel.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(frm.vLeftInfoLabel.BLineArray);
                    }
                }
                else if (vRiInfoLabel.transform.GetChild(i).name == "CValue")
                {
                    vRiInfoLabel.transform.GetChild(i).transform.position = frm.vLeftInfoLabel.CenterPos;
                    TextMesh tM = vRiInfoLabel.transform.GetChild(i).GetComponent<TextMesh>();
                    if (tM != null)
                    {
                        VirtualCCHelper.UpdateTextSize(tM, frm.vLeftInfoLabel._infoType);
                        tM.text = VirtualCCHelper.RoundMM(frm.HeightMM).ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
                else
                {

                }
            }

            frm.vLeftInfoLabel.AttachObject = vRiInfoLabel;
        }

        //创建半开框墙体
        if (frm.brickWall != null)
        {
            // The wall is parented first and positioned afterwards, which is the reverse of the
            // bar order.
            GameObject brickWall = Instantiate(_brickWallPrefab) as GameObject;
            brickWall.name = "BrickWall";//半开框墙体
            brickWall.transform.SetParent(frameObject.transform);
            MeshFilter mF = brickWall.GetComponent<MeshFilter>();
            Mesh mesh = new Mesh();
            mesh.vertices = frm.brickWall.Vertices;
            mesh.triangles = frm.brickWall.Triangles;
            mesh.uv = frm.brickWall.UVS;
            // The wall mesh gets no normals, and no collider is added for it here.
            mF.mesh = mesh;
            for (int i = 0; i < frm.brickWall.Vertices.Length; i++)
            {
                frm.brickWall._vertices4World[i] = frm.brickWall.Vertices[i];
            }

            // Because the wall is already a child, this is a local position: the wall sits exactly
            // at the frame root's origin.
            brickWall.transform.localPosition = Vector3.zero;//0,0,0

            SelfManager se = brickWall.GetComponent<SelfManager>();
            se.Vertices4World = frm.brickWall._vertices4World;
            se.Vertices4 = frm.brickWall.Vertices4;
            se.ptNumber = frm.brickWall.Vertices4World.Length;
            // Unlike the bars, the wall's SelfManager gets no typeName.
            se.OwnGameObject = frameObject;//赋于父级

            frm.brickWall.AttachObject = brickWall;
        }

        //隐藏上标注和左标注 因为它会交给下标注和右标注 有便于显示
        frm.hUpInfoLabel.AttachObject.SetActive(false);
        // The top and left labels stay fully built but inactive, so only the bottom and right
        // labels show until something reactivates them.
        frm.vLeftInfoLabel.AttachObject.SetActive(false);

        //处理插入关系
        if (frameParameter.FrmJoinPos == FrameJoinPos.Left)
        {
            // A frame joined on the left drops its own right label and the host frame's left
            // label. UpdateInfo is called after each flag change so the change is applied. Join
            // positions other than Left and Right change no flags.
            frm.vRightShow = false;
            frm.UpdateInfo();
            if (parentFrm != null)
            {
                parentFrm.vLeftShow = false;
                parentFrm.UpdateInfo();
            }
        }
        else if (frameParameter.FrmJoinPos == FrameJoinPos.Right)
        {
            // Mirror of the left case: the new frame's left label and the host frame's right label
            // are switched off.
            frm.vLeftShow = false;
            frm.UpdateInfo();
            if (parentFrm != null)
            {
                parentFrm.vRightShow = false;
                parentFrm.UpdateInfo();
            }
        }

        //设置图形窗口的可视位置和上级
        UpdateStactReleation(_id, frameObject, frm);
    }

    /// <summary>
    /// Same sequence as AddFrameNormal for a FrameUC model. The differences are the root name, bar
    /// names without a suffix, bars placed at CenterPtM3, only bottom and right labels, and the
    /// four corner objects built through AddFrameUC.
    /// </summary>
    private void AddFrameUnfilledCorner(FrameParameter frameParameter, int _id)
    {
        // Also fixed to Straight45; CalFrame must run before the bar, label, wall and corner
        // members are read.
        FrameUC frm = new FrameUC(frameParameter, BarJoinType.Straight45);
        frm.CalFrame();
        GameObject frameObject = new GameObject();

        //更新框的拓扑信息
        UpdateBoTreeAndPos(frameParameter, _id, frameObject);

        //更新关联信息
        Frame parentFrm = null;// 框可以依附在 拐角或 挂角或框栏上
        // Host lookup works exactly as in the normal path: a negative id or an unmatched join type
        // leaves parentFrm null.
        if (frameParameter.DependOnID >= 0)
        {
            if (frameParameter.FrmJoinType == FrameJoinType.WithOutFrameCorner || frameParameter.FrmJoinType == FrameJoinType.WithFrameCorner)
            {
                CornerBarGroup cornerBarG = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as CornerBarGroup;
                cornerBarG.FrameList.Add(frm);
                parentFrm = cornerBarG.ParentFrame;
            }
            else
            if (frameParameter.FrmJoinType == FrameJoinType.SeparationWithJoin
                || frameParameter.FrmJoinType == FrameJoinType.MiddleInFrame
                || frameParameter.FrmJoinType == FrameJoinType.SeparationWithOutJoin)
            {
                JoinBar joinB = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as JoinBar;
                joinB.FrameList.Add(frm);
                parentFrm = joinB.ParentFrame;
            }
        }

        // A different root name from the normal path, so the two kinds of frame can be told apart
        // by name in the hierarchy.
        frameObject.name = "FrameUC";
        frm.AttachObject = frameObject;

        //创建框弶
        if (frm.FrameBarList != null)
        {
            frm.FrameBarList.ForEach(x =>
            {
                GameObject barObject = Instantiate(_barPrefab) as GameObject;
                // No unique suffix here, so two bars with the same position share an object name.
                barObject.name = x._barPosition.ToString();
                MeshFilter mF = barObject.GetComponent<MeshFilter>();
                Mesh mesh = new Mesh();
                mesh.vertices = x.Vertices;
                mesh.triangles = x.Triangles;
                mesh.uv = x.UVS;
                mesh.normals = x.Normals;
                mF.mesh = mesh;
                MeshCollider mC = barObject.GetComponent<MeshCollider>();
                if (mC == null)
                {
                    barObject.AddComponent<MeshCollider>();
                }
                for (int i = 0; i < x.Vertices.Length; i++)
                {
                    x._vertices4World[i] = x.Vertices[i];
                }
                
                // Bars are placed at CenterPtM3 rather than PosOffset3M. This is still set before
                // parenting, so the same world-position caveat applies.
                barObject.transform.localPosition = x.CenterPtM3;

                SelfManager se = barObject.GetComponent<SelfManager>();
                se.OwnGameObject = frameObject;//赋于父级
                se.typeName = x._barPosition.ToString();
                se.Vertices4World = x._vertices4World;
                se.Vertices4 = x.Vertices4;
                se.ptNumber = x.Vertices4World.Length;

                barObject.transform.SetParent(frameObject.transform);

                x.AttachObject = barObject;
            });
        }

        //下标注信息
        if (frm.hDownInfoLabel != null)
        {
            // Only bottom and right labels are created in this path. Top and left labels are
            // neither built nor hidden.
            GameObject hDoInfoLabel = Instantiate(_frameHDownInfoLabelPrefab) as GameObject;
            hDoInfoLabel.name = "Frame"+ frm.hDownInfoLabel._infoDir.ToString();//下标注
            hDoInfoLabel.transform.SetParent(frameObject.transform);
            for (int i = 0; i < hDoInfoLabel.transform.childCount; i++)
            {
                if (hDoInfoLabel.transform.GetChild(i).name == "LLine")
                {
                    LineRenderer lr = hDoInfoLabel.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(frm.hDownInfoLabel.LLineArray);
                    }
                }
                else if (hDoInfoLabel.transform.GetChild(i).name == "RLine")
                {
                    LineRenderer lr = hDoInfoLabel.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(frm.hDownInfoLabel.RLineArray);
                    }
                }
                else if (hDoInfoLabel.transform.GetChild(i).name == "CValue")
                {
                    hDoInfoLabel.transform.GetChild(i).transform.position = frm.hDownInfoLabel.CenterPos;
                    TextMesh tM = hDoInfoLabel.transform.GetChild(i).GetComponent<TextMesh>();
                    if (tM != null)
                    {
                        VirtualCCHelper.UpdateTextSize(tM, frm.hDownInfoLabel._infoType);
                        tM.text = VirtualCCHelper.RoundMM(frm.WidthMM).ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
                else
                {

                }
            }

            frm.hDownInfoLabel.AttachObject = hDoInfoLabel;
        }

        //右标注信息
        if (frm.vRightInfoLabel != null)
        {
            GameObject vRiInfoLabel = Instantiate(_frameVRightInfoLabelPrefab) as GameObject;
            vRiInfoLabel.name = "Frame"+frm.vRightInfoLabel._infoDir.ToString();//右标注
            vRiInfoLabel.transform.SetParent(frameObject.transform);
            for (int i = 0; i < vRiInfoLabel.transform.childCount; i++)
            {
                if (vRiInfoLabel.transform.GetChild(i).name == "TLine")
                {
                    LineRenderer lr = vRiInfoLabel.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(frm.vRightInfoLabel.TLineArray);
                    }
                }
                else if (vRiInfoLabel.transform.GetChild(i).name == "BLine")
                {
                    LineRenderer lr = vRiInfoLabel.transform.GetChild(i).GetComponent<LineRenderer>();
                    if (lr != null)
                    {
                        lr.SetPositions(frm.vRightInfoLabel.BLineArray);
                    }
                }
                else if (vRiInfoLabel.transform.GetChild(i).name == "CValue")
                {
                    vRiInfoLabel.transform.GetChild(i).transform.position = frm.vRightInfoLabel.CenterPos;
                    TextMesh tM = vRiInfoLabel.transform.GetChild(i).GetComponent<TextMesh>();
                    if (tM != null)
                    {
                        VirtualCCHelper.UpdateTextSize(tM, frm.vRightInfoLabel._infoType);
                        tM.text = VirtualCCHelper.RoundMM(frm.HeightMM).ToString(VirtualCCHelper.MMAccuracy);
                    }
                }
                else
                {

                }
            }

            frm.vRightInfoLabel.AttachObject = vRiInfoLabel;
        }

        //创建半开框墙体
        if (frm.brickWall != null)
        {
            // Built the same way as in the normal path: parented first, then placed at the root's
            // local origin, with no normals and no added collider.
            GameObject brickWall = Instantiate(_brickWallPrefab) as GameObject;
            brickWall.name = "BrickWall";//半开框墙体
            brickWall.transform.SetParent(frameObject.transform);
            MeshFilter mF = brickWall.GetComponent<MeshFilter>();
            Mesh mesh = new Mesh();
            mesh.vertices = frm.brickWall.Vertices;
            mesh.triangles = frm.brickWall.Triangles;
            mesh.uv = frm.brickWall.UVS;
            mF.mesh = mesh;
            for (int i = 0; i < frm.brickWall.Vertices.Length; i++)
            {
                frm.brickWall._vertices4World[i] = frm.brickWall.Vertices[i];
            }

            brickWall.transform.localPosition = Vector3.zero;//0,0,0

            SelfManager se = brickWall.GetComponent<SelfManager>();
            se.Vertices4World = frm.brickWall._vertices4World;
            se.Vertices4 = frm.brickWall.Vertices4;
            se.ptNumber = frm.brickWall.Vertices4World.Length;
            se.OwnGameObject = frameObject;//赋于父级

            frm.brickWall.AttachObject = brickWall;
        }

        //创建四个拐角覆盖的弶
        AddFrameUC(frameObject, frm.uCorner0);
        // Corner objects are built after the wall and before the join flags. A null corner is
        // skipped inside AddFrameUC, so any of the four may be absent.
        AddFrameUC(frameObject, frm.uCorner1);
        AddFrameUC(frameObject, frm.uCorner2);
        AddFrameUC(frameObject, frm.uCorner3);

        //处理插入关系
        if (frameParameter.FrmJoinPos == FrameJoinPos.Left)
        {
            // Join-side handling matches the normal path, with parentFrm taken from the corner
            // group or join bar found above.
            frm.vRightShow = false;
            frm.UpdateInfo();
            if (parentFrm != null)
            {
                parentFrm.vLeftShow = false;
                parentFrm.UpdateInfo();
            }
        }
        else if (frameParameter.FrmJoinPos == FrameJoinPos.Right)
        {
            frm.vLeftShow = false;
            frm.UpdateInfo();
            if (parentFrm != null)
            {
                parentFrm.vRightShow = false;
                parentFrm.UpdateInfo();
            }
        }

        //设置图形窗口的可视位置和上级
        UpdateStactReleation(_id, frameObject, frm);
    }

    /// <summary>
    /// Adds up to four optional parts of one unfilled corner under the given frame root. Each
    /// present part gets a prefab instance, mesh, collider, vertex copy and SelfManager, just like
    /// a frame bar.
    /// </summary>
    private void AddFrameUC(GameObject frameObject, UnfilledCorner unfilledCorner)
    {
        // A null corner creates nothing, which lets the caller pass all four corners without
        // checking them.
        if (unfilledCorner != null)
        {
            if (unfilledCorner.rectangleHBar != null)
            {
                Bar bar = unfilledCorner.rectangleHBar;
                GameObject barObject = Instantiate(_barPrefab) as GameObject;
                // The two rectangular bars get fixed object names, while their SelfManager
                // typeName still comes from _barPosition.
                barObject.name = "rectangleHBar";
                MeshFilter mF = barObject.GetComponent<MeshFilter>();
                Mesh mesh = new Mesh();
                mesh.vertices = bar.Vertices;
                mesh.triangles = bar.Triangles;
                mesh.uv = bar.UVS;
                mesh.normals = bar.Normals;
                mF.mesh = mesh;
                MeshCollider mC = barObject.GetComponent<MeshCollider>();
                if (mC == null)
                {
                    barObject.AddComponent<MeshCollider>();
                }

                for (int i = 0; i < bar.Vertices.Length; i++)
                {
                    bar._vertices4World[i] = bar.Vertices[i];
                }

                // Set before parenting, so this is a world position kept by SetParent. The frame
                // bars of this path use CenterPtM3 instead.
                barObject.transform.localPosition = bar.PosOffset3M;

                SelfManager se = barObject.GetComponent<SelfManager>();
                se.OwnGameObject = frameObject;
                se.typeName = bar._barPosition.ToString();
                se.Vertices4World = bar._vertices4World;
                se.Vertices4 = bar.Vertices4;
                se.ptNumber = bar.Vertices4World.Length;

                barObject.transform.SetParent(frameObject.transform);

                bar.AttachObject = barObject;
            }

            if (unfilledCorner.rectangleVBar != null)
            {
                Bar bar = unfilledCorner.rectangleVBar;
                GameObject barObject = Instantiate(_barPrefab) as GameObject;
                barObject.name = "rectangleVBar";
                MeshFilter mF = barObject.GetComponent<MeshFilter>();
                Mesh mesh = new Mesh();
                mesh.vertices = bar.Vertices;
                mesh.triangles = bar.Triangles;
                mesh.uv = bar.UVS;
                mesh.normals = bar.Normals;
                mF.mesh = mesh;
                MeshCollider mC = barObject.GetComponent<MeshCollider>();
                if (mC == null)
                {
                    barObject.AddComponent<MeshCollider>();
                }

                for (int i = 0; i < bar.Vertices.Length; i++)
                {
                    bar._vertices4World[i] = bar.Vertices[i];
                }

                barObject.transform.localPosition = bar.PosOffset3M;

                SelfManager se = barObject.GetComponent<SelfManager>();
                se.OwnGameObject = frameObject;
                se.typeName = bar._barPosition.ToString();
                se.Vertices4World = bar._vertices4World;
                se.Vertices4 = bar.Vertices4;
                se.ptNumber = bar.Vertices4World.Length;

                barObject.transform.SetParent(frameObject.transform);

                bar.AttachObject = barObject;
            }

            if (unfilledCorner.bevelEdgeBar != null)
            {
                Bar bar = unfilledCorner.bevelEdgeBar;
                GameObject barObject = Instantiate(_barPrefab) as GameObject;
                // The bevel bar is named after its bar position rather than a fixed name.
                barObject.name = bar._barPosition.ToString();
                MeshFilter mF = barObject.GetComponent<MeshFilter>();
                Mesh mesh = new Mesh();
                mesh.vertices = bar.Vertices;
                mesh.triangles = bar.Triangles;
                mesh.uv = bar.UVS;
                mesh.normals = bar.Normals;
                mF.mesh = mesh;
                MeshCollider mC = barObject.GetComponent<MeshCollider>();
                if (mC == null)
                {
                    barObject.AddComponent<MeshCollider>();
                }

                for (int i = 0; i < bar.Vertices.Length; i++)
                {
                    bar._vertices4World[i] = bar.Vertices[i];
                }

                // Unlike the other corner parts, the bevel bar is placed at CenterPtM3.
                barObject.transform.localPosition = bar.CenterPtM3;

                SelfManager se = barObject.GetComponent<SelfManager>();
                se.OwnGameObject = frameObject;
                se.typeName = bar._barPosition.ToString();
                se.Vertices4World = bar._vertices4World;
                se.Vertices4 = bar.Vertices4;
                se.ptNumber = bar.Vertices4World.Length;

                barObject.transform.SetParent(frameObject.transform);

                bar.AttachObject = barObject;
            }

            if (unfilledCorner.arcBar != null)
            {
                // The arc part is an ArcBar and is handled differently from the plain bars when
                // its SelfManager is filled.
                ArcBar bar = unfilledCorner.arcBar;
                GameObject barObject = Instantiate(_barPrefab) as GameObject;
                barObject.name = bar._barPosition.ToString();
                MeshFilter mF = barObject.GetComponent<MeshFilter>();
                Mesh mesh = new Mesh();
                mesh.vertices = bar.Vertices;
                mesh.triangles = bar.Triangles;
                mesh.uv = bar.UVS;
                mesh.normals = bar.Normals;
                mF.mesh = mesh;
                MeshCollider mC = barObject.GetComponent<MeshCollider>();
                if (mC == null)
                {
                    barObject.AddComponent<MeshCollider>();
                }

                for (int i = 0; i < bar.Vertices.Length; i++)
                {
                    // _vertices4World is still filled for the arc, but its SelfManager below is
                    // given LineVertices instead.
                    bar._vertices4World[i] = bar.Vertices[i];
                }

                barObject.transform.localPosition = bar.PosOffset3M;

                SelfManager se = barObject.GetComponent<SelfManager>();
                se.OwnGameObject = frameObject;
                // The type name comes from the arc's TypeName rather than its bar position.
                se.typeName = bar.TypeName;
                // Both vertex fields receive the same LineVertices array, and the point count is
                // taken from its length.
                se.Vertices4World = bar.LineVertices;
                se.Vertices4 = bar.LineVertices;
                se.ptNumber = bar.LineVertices.Length;

                barObject.transform.SetParent(frameObject.transform);

                bar.AttachObject = barObject;
            }
        }
    }
}
