/*
 * Turns join-bar and corner-bar parameters into model objects and scene objects attached to an
 * existing frame on the design canvas. Each Add method finds the frame it depends on by DependOnID
 * and builds a JoinBar or CornerBarGroup, scaling millimetre points to metres. It records the
 * model in the frame's total list and in the list for its side, then instantiates GameObjects
 * under the frame's scene object, mostly with meshes, colliders and SelfManager data taken from
 * the model. Each new item gets a node in VirtualCCHelper.DrawTree linked under its parent, then
 * UpdateStactReleation is called and CurrentJoinBarCorner is set. Corner groups also get an angle
 * label from CreateCornorAngleInfo.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using System.Collections.Generic;

using Vectrosity;
using UnityEngine.UI;
using System.Linq;

internal partial class DesignCanvas : MonoBehaviour
{
    /// <summary>
    /// Adds a separation-without-join bar. Unlike the other join-bar methods, it keeps the prefab's
    /// own mesh and only parents and positions the instance, so its shape, collider and SelfManager
    /// are not filled from the model's geometry.
    /// </summary>
    private void AddJoinBarSWOJ(JoinBarParameter frameParameter, int _id)
    {
        // Both lookups use the same DependOnID: the GameObject becomes the scene parent, and the
        // model must be a Frame because its lists are written below without a check.
        var dependObj = VirtualCCHelper.GetCCGameObjectByID(frameParameter.DependOnID);
        var dependFrame = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as Frame;
        JoinBar joinBar = null;

        // Multiplying by 0.001 converts millimetres to metres, for example a P1MM of (1200, 0)
        // becomes (1.2, 0); the width comes from the shared VirtualCCHelper.JoinBarWidthM rather
        // than from the parameter.
        joinBar = new JoinBar(frameParameter.P1MM * 0.001f, frameParameter.P2MM * 0.001f,
                                frameParameter.JoinBarPosition, VirtualCCHelper.JoinBarWidthM, FrameJoinType.SeparationWithOutJoin);

        // The total list receives every bar, while only Left, Right and Up positions also go into
        // a side list; any other JoinBarPosition value is kept in the total list alone.
        dependFrame.JoinBarTotalList.Add(joinBar);
        if (frameParameter.JoinBarPosition == JoinBarPosition.Left)
        {
            dependFrame.JoinBarLeftList.Add(joinBar);
        }
        else if (frameParameter.JoinBarPosition == JoinBarPosition.Right)
        {
            dependFrame.JoinBarRightList.Add(joinBar);
        }
        else if (frameParameter.JoinBarPosition == JoinBarPosition.Up)
        {
            dependFrame.JoinBarUpList.Add(joinBar);
        }
        // The back-reference lets the bar reach its frame, mirroring the frame's lists that point
        // to the bar.
        joinBar.ParentFrame = dependFrame;


        if (joinBar != null)
        {
            // 显示到画板上
            GameObject joinBarObj = Instantiate(_joinBarPrefab) as GameObject;
            joinBarObj.name = "JoinBar";
            // Parenting happens before localPosition is set, so CenterPtM3 is read as an offset
            // inside the frame's object rather than in world space.
            joinBarObj.transform.SetParent(dependObj.transform);
            joinBarObj.transform.localPosition = joinBar.CenterPtM3;
            joinBar.AttachObject = joinBarObj;
            // Each created item gets its own tree node holding its id, added to the global
            // DrawTree before any parent link is made.
            BoTree<int> itemTree = new BoTree<int>();
            itemTree.Data = _id;
            VirtualCCHelper.DrawTree.AddNode(itemTree);

            int targetID = frameParameter.DependOnID;
            // A negative DependOnID means no parent link is made; otherwise the first node whose
            // Data matches the parent id gets this node as a child, and the Any check keeps a
            // second call with the same id from adding a duplicate child entry.
            if (targetID >= 0)
            {
                BoTree<int> result = VirtualCCHelper.DrawTree.Nodes
                                        .Where(item => item.Data == targetID)
                                        .FirstOrDefault<BoTree<int>>();
                if (!(result.ReleationData.Any(item => item.Data == _id)))
                {
                    result.ReleationData.Add(itemTree);
                }

            }
            // CurrentJoinBarCorner holds the object made most recently, and UpdateStactReleation
            // runs last, after the model, the scene object and the tree node all exist.
            VirtualCCHelper.CurrentJoinBarCorner = joinBarObj;
            UpdateStactReleation(_id, joinBarObj, joinBar);
        }
    }

    // Separation With Join
    private void AddJoinBarSWJ(JoinBarParameter frameParameter, int _id)
    {
        // Adds a separation-with-join bar; the steps match AddJoinBarSWOJ, but this path also
        // replaces the prefab's mesh with the model's geometry and fills the collider and
        // SelfManager.
        var dependObj = VirtualCCHelper.GetCCGameObjectByID(frameParameter.DependOnID);
        var dependFrame = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as Frame;
        JoinBar joinBar = null;

        joinBar = new JoinBar(frameParameter.P1MM * 0.001f, frameParameter.P2MM * 0.001f,
                                frameParameter.JoinBarPosition, VirtualCCHelper.JoinBarWidthM, FrameJoinType.SeparationWithJoin);


        dependFrame.JoinBarTotalList.Add(joinBar);
        if (frameParameter.JoinBarPosition == JoinBarPosition.Left)
        {
            dependFrame.JoinBarLeftList.Add(joinBar);
        }
        else if (frameParameter.JoinBarPosition == JoinBarPosition.Right)
        {
            dependFrame.JoinBarRightList.Add(joinBar);
        }
        else if (frameParameter.JoinBarPosition == JoinBarPosition.Up)
        {
            dependFrame.JoinBarUpList.Add(joinBar);
        }
        joinBar.ParentFrame = dependFrame;


        if (joinBar != null)
        {
            // 显示到画板上
            GameObject joinBarObj = Instantiate(_joinBarPrefab) as GameObject;
            joinBarObj.name = "JoinBar";
            joinBarObj.transform.SetParent(dependObj.transform);
            // A new Mesh is built from the model's Vertices, Triangles and UVS; vertices go in
            // before triangles because Unity checks triangle indices against the current vertex
            // array.
            var mf = joinBarObj.GetComponent<MeshFilter>();
            var mesh = new Mesh();
            mesh.vertices = joinBar.Vertices;
            mesh.triangles = joinBar.Triangles;
            mesh.uv = joinBar.UVS;
            mf.mesh = mesh;
            joinBarObj.transform.localPosition = joinBar.CenterPtM3;

            // The collider is added only when the prefab lacks one; coming after the mesh
            // assignment, a newly added MeshCollider takes its shape from the MeshFilter already
            // set.
            var collider = joinBarObj.GetComponent<MeshCollider>();
            if (collider == null)
            {
                joinBarObj.AddComponent<MeshCollider>();
            }

            // SelfManager receives the same vertex array as the mesh and its count; OwnGameObject
            // is the bar itself, whereas corner bars point it at their group object.
            var selfManager = joinBarObj.GetComponent<SelfManager>();
            selfManager.Vertices4World = joinBar.Vertices;
            selfManager.ptNumber = joinBar.Vertices.Length;
            selfManager.OwnGameObject = joinBarObj;
            joinBar.AttachObject = joinBarObj;
            BoTree<int> itemTree = new BoTree<int>();
            itemTree.Data = _id;
            VirtualCCHelper.DrawTree.AddNode(itemTree);

            int targetID = frameParameter.DependOnID;
            if (targetID >= 0)
            {
                BoTree<int> result = VirtualCCHelper.DrawTree.Nodes
                                        .Where(item => item.Data == targetID)
                                        .FirstOrDefault<BoTree<int>>();
                if (!(result.ReleationData.Any(item => item.Data == _id)))
                {
                    result.ReleationData.Add(itemTree);
                }

            }
            VirtualCCHelper.CurrentJoinBarCorner = joinBarObj;
            UpdateStactReleation(_id, joinBarObj, joinBar);
        }
    }

    // Middle in a frame
    private void AddJoinBarMID(JoinBarParameter frameParameter, int _id)
    {
        // Unlike the other add methods, this one checks that the dependency exists and logs and
        // returns when it does not, before any list or scene change.
        CCBase dependCC = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID);
        if (dependCC == null)
        {
            Debug.Log("In AddJoinBarMID   Error  DependOnID = " + frameParameter.DependOnID);
            return;
        }

        var dependObj = VirtualCCHelper.GetCCGameObjectByID(frameParameter.DependOnID);
        var dependFrame = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as Frame;
        // The end point's height is raised to the dependency's P2M.y when it falls below it; for
        // example, with a frame P2M.y of 1.5 and a P2MM of (800, 1200), p2M goes from (0.8, 1.2)
        // to (0.8, 1.5), while a higher y is kept and P1 is never adjusted.
        var p2M = frameParameter.P2MM * 0.001f;
        if (dependCC.P2M.y > p2M.y)
        {
            p2M = new Vector2(p2M.x, dependCC.P2M.y);
        }
        JoinBar joinBar = new JoinBar(frameParameter.P1MM * 0.001f, p2M,
                                frameParameter.JoinBarPosition, VirtualCCHelper.JoinBarWidthM, FrameJoinType.MiddleInFrame);


        // From here the flow matches AddJoinBarSWJ, using the clamped end point and the
        // MiddleInFrame join type.
        dependFrame.JoinBarTotalList.Add(joinBar);
        if (frameParameter.JoinBarPosition == JoinBarPosition.Left)
        {
            dependFrame.JoinBarLeftList.Add(joinBar);
        }
        else if (frameParameter.JoinBarPosition == JoinBarPosition.Right)
        {
            dependFrame.JoinBarRightList.Add(joinBar);
        }
        else if (frameParameter.JoinBarPosition == JoinBarPosition.Up)
        {
            dependFrame.JoinBarUpList.Add(joinBar);
        }
        joinBar.ParentFrame = dependFrame;


        if (joinBar != null)
        {
            // 显示到画板上
            GameObject joinBarObj = Instantiate(_joinBarPrefab) as GameObject;
            joinBarObj.name = "JoinBar";
            joinBarObj.transform.SetParent(dependObj.transform);
            var mf = joinBarObj.GetComponent<MeshFilter>();
            var mesh = new Mesh();
            mesh.vertices = joinBar.Vertices;
            mesh.triangles = joinBar.Triangles;
            mesh.uv = joinBar.UVS;
            mf.mesh = mesh;
            joinBarObj.transform.localPosition = joinBar.CenterPtM3;

            var collider = joinBarObj.GetComponent<MeshCollider>();
            if (collider == null)
            {
                joinBarObj.AddComponent<MeshCollider>();
            }

            var selfManager = joinBarObj.GetComponent<SelfManager>();
            selfManager.Vertices4World = joinBar.Vertices;
            selfManager.ptNumber = joinBar.Vertices.Length;
            selfManager.OwnGameObject = joinBarObj;
            joinBar.AttachObject = joinBarObj;
            BoTree<int> itemTree = new BoTree<int>();
            itemTree.Data = _id;
            VirtualCCHelper.DrawTree.AddNode(itemTree);

            int targetID = frameParameter.DependOnID;
            if (targetID >= 0)
            {
                BoTree<int> result = VirtualCCHelper.DrawTree.Nodes
                                        .Where(item => item.Data == targetID)
                                        .FirstOrDefault<BoTree<int>>();
                if (!(result.ReleationData.Any(item => item.Data == _id)))
                {
                    result.ReleationData.Add(itemTree);
                }

            }
            VirtualCCHelper.CurrentJoinBarCorner = joinBarObj;
            UpdateStactReleation(_id, joinBarObj, joinBar);
        }
    }

    // Separation Without Frame Corner
    private void AddJoinBarWOFC(CornerBarParameter frameParameter, int _id)
    {
        // Adds a corner-bar group without a frame corner; the group model takes both points in
        // metres, the side, the FrameJoinPos, the CornerAngle and the join type, and exposes up to
        // two bars, HeadCornerBar and SideCornerBar.
        var dependObj = VirtualCCHelper.GetCCGameObjectByID(frameParameter.DependOnID);
        var dependFrame = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as Frame;

        /* 角垛生成*/
        CornerBarGroup cornerBarGroup = new CornerBarGroup(
                                            frameParameter.P1MM * 0.001f, frameParameter.P2MM * 0.001f,
                                            frameParameter.CornerBarPosition,
                                            frameParameter.FrameJoinPos,
                                            frameParameter.CornerAngle,
                                            FrameJoinType.WithOutFrameCorner);
        // Corner groups use the frame's CornerBar lists, parallel to the JoinBar lists, with the
        // same rule that only Left, Right and Up also get a side list.
        dependFrame.CornerBarTotalList.Add(cornerBarGroup);
        if (frameParameter.CornerBarPosition == CornerBarPosition.Left)
        {
            dependFrame.CornerBarLeftList.Add(cornerBarGroup);
        }
        else if (frameParameter.CornerBarPosition == CornerBarPosition.Right)
        {
            dependFrame.CornerBarRightList.Add(cornerBarGroup);
        }
        else if (frameParameter.CornerBarPosition == CornerBarPosition.Up)
        {
            dependFrame.CornerBarUpList.Add(cornerBarGroup);
        }
        cornerBarGroup.ParentFrame = dependFrame;

        // The group root is an empty GameObject placed at OriPtM3, not CenterPtM3; the two
        // containers below sit at its origin, so each bar's CenterPtM3 is an offset from that
        // origin point.
        GameObject cornerBarGroupObj = new GameObject();
        cornerBarGroupObj.name = "CornerGroup";
        cornerBarGroupObj.transform.SetParent(dependObj.transform);
        cornerBarGroupObj.transform.localPosition = cornerBarGroup.OriPtM3;


        cornerBarGroup.AttachObject = cornerBarGroupObj;

        // 生成转角边
        GameObject SideCornerGroup = new GameObject();
        SideCornerGroup.name = "SideCorner";
        SideCornerGroup.transform.SetParent(cornerBarGroupObj.transform);
        SideCornerGroup.transform.localPosition = Vector3.zero;

        // 生成转角头
        GameObject HeadCornerGroup = new GameObject();
        HeadCornerGroup.name = "HeadCorner";
        HeadCornerGroup.transform.SetParent(cornerBarGroupObj.transform);
        HeadCornerGroup.transform.localPosition = Vector3.zero;

        // The angle label is attached to the group root before either bar is built, so it exists
        // even when both bars are null.
        CreateCornorAngleInfo(cornerBarGroup, cornerBarGroupObj);


        // A null HeadCornerBar means the group has no head piece and nothing is created under
        // HeadCorner; the SideCornerBar check below works the same way.
        var headCornerBar = cornerBarGroup.HeadCornerBar;
        if (headCornerBar != null)
        {
            GameObject headCornerBarObj = Instantiate(_joinBarPrefab) as GameObject;
            headCornerBarObj.name = "CornerBar";
            headCornerBarObj.transform.SetParent(HeadCornerGroup.transform);
            var mf = headCornerBarObj.GetComponent<MeshFilter>();
            var mesh = new Mesh();
            mesh.vertices = headCornerBar.Vertices;
            mesh.triangles = headCornerBar.Triangles;
            mesh.uv = headCornerBar.UVS;
            mf.mesh = mesh;
            headCornerBarObj.transform.localPosition = headCornerBar.CenterPtM3;

            var collider = headCornerBarObj.GetComponent<MeshCollider>();
            if (collider == null)
            {
                headCornerBarObj.AddComponent<MeshCollider>();
            }

            var selfManager = headCornerBarObj.GetComponent<SelfManager>();
            selfManager.Vertices4World = headCornerBar.Vertices;
            selfManager.ptNumber = headCornerBar.Vertices.Length;
            // OwnGameObject is set to the group root rather than to the bar, so both pieces of a
            // group point to the same object.
            selfManager.OwnGameObject = cornerBarGroupObj;
            headCornerBar.AttachObject = headCornerBarObj;
        }

        var sideCornerBar = cornerBarGroup.SideCornerBar;
        if (sideCornerBar != null)
        {
            GameObject sideCornerBarObj = Instantiate(_joinBarPrefab) as GameObject;
            sideCornerBarObj.name = "CornerBar";
            sideCornerBarObj.transform.SetParent(SideCornerGroup.transform);
            var mf = sideCornerBarObj.GetComponent<MeshFilter>();
            var mesh = new Mesh();
            mesh.vertices = sideCornerBar.Vertices;
            mesh.triangles = sideCornerBar.Triangles;
            mesh.uv = sideCornerBar.UVS;
            mf.mesh = mesh;
            sideCornerBarObj.transform.localPosition = sideCornerBar.CenterPtM3;

            var collider = sideCornerBarObj.GetComponent<MeshCollider>();
            if (collider == null)
            {
                sideCornerBarObj.AddComponent<MeshCollider>();
            }

            var selfManager = sideCornerBarObj.GetComponent<SelfManager>();
            selfManager.Vertices4World = sideCornerBar.Vertices;
            selfManager.ptNumber = sideCornerBar.Vertices.Length;
            selfManager.OwnGameObject = cornerBarGroupObj;
            sideCornerBar.AttachObject = sideCornerBarObj;
        }

        // Only the group's id enters the DrawTree; the head and side bars get no tree nodes of
        // their own.
        BoTree<int> itemTree = new BoTree<int>();
        itemTree.Data = _id;
        VirtualCCHelper.DrawTree.AddNode(itemTree);

        int targetID = frameParameter.DependOnID;
        if (targetID >= 0)
        {
            BoTree<int> result = VirtualCCHelper.DrawTree.Nodes
                                    .Where(item => item.Data == targetID)
                                    .FirstOrDefault<BoTree<int>>();
            if (!(result.ReleationData.Any(item => item.Data == _id)))
            {
                result.ReleationData.Add(itemTree);
            }

        }

        // Here UpdateStactReleation receives the group root and the group model, and
        // CurrentJoinBarCorner becomes the SideCorner container rather than a bar, so it is set
        // even when no side bar exists.
        UpdateStactReleation(_id, cornerBarGroupObj, cornerBarGroup);
        VirtualCCHelper.CurrentJoinBarCorner = SideCornerGroup;
    }


    // Separation With Frame Corner
    private void AddJoinBarWFC(CornerBarParameter frameParameter, int _id)
    {
        // Adds a corner-bar group with a frame corner; apart from passing WithFrameCorner to the
        // model, each step matches AddJoinBarWOFC.
        var dependObj = VirtualCCHelper.GetCCGameObjectByID(frameParameter.DependOnID);
        var dependFrame = VirtualCCHelper.GetCCBaseByID(frameParameter.DependOnID) as Frame;
        CornerBarGroup cornerBarGroup = new CornerBarGroup(frameParameter.P1MM * 0.001f, frameParameter.P2MM * 0.001f,
                                                frameParameter.CornerBarPosition,
                                                frameParameter.FrameJoinPos,
                                                frameParameter.CornerAngle,
                                                FrameJoinType.WithFrameCorner);


        /* 垛角Group管理 */
        dependFrame.CornerBarTotalList.Add(cornerBarGroup);
        if (frameParameter.CornerBarPosition == CornerBarPosition.Left)
        {
            dependFrame.CornerBarLeftList.Add(cornerBarGroup);
        }
        else if (frameParameter.CornerBarPosition == CornerBarPosition.Right)
        {
            dependFrame.CornerBarRightList.Add(cornerBarGroup);
        }
        else if (frameParameter.CornerBarPosition == CornerBarPosition.Up)
        {
            dependFrame.CornerBarUpList.Add(cornerBarGroup);
        }
        cornerBarGroup.ParentFrame = dependFrame;


        GameObject cornerBarGroupObj = new GameObject();
        cornerBarGroupObj.name = "CornerGroup";
        cornerBarGroupObj.transform.SetParent(dependObj.transform);
        cornerBarGroupObj.transform.localPosition = cornerBarGroup.OriPtM3;
        cornerBarGroup.AttachObject = cornerBarGroupObj;

        // 生成转角边
        GameObject SideCornerGroup = new GameObject();
        SideCornerGroup.name = "SideCorner";
        SideCornerGroup.transform.SetParent(cornerBarGroupObj.transform);
        SideCornerGroup.transform.localPosition = Vector3.zero;

        // 生成转角头
        GameObject HeadCornerGroup = new GameObject();
        HeadCornerGroup.name = "HeadCorner";
        HeadCornerGroup.transform.SetParent(cornerBarGroupObj.transform);
        HeadCornerGroup.transform.localPosition = Vector3.zero;

        // The label is created before the bars here as well, and its text comes from the group's
        // CornerAngle.
        CreateCornorAngleInfo(cornerBarGroup, cornerBarGroupObj);

        var headCornerBar = cornerBarGroup.HeadCornerBar;
        if (headCornerBar != null)
        {
            // 显示到画板上
            GameObject headCornerBarObj = Instantiate(_joinBarPrefab) as GameObject;
            headCornerBarObj.name = "CornerBar";
            headCornerBarObj.transform.SetParent(HeadCornerGroup.transform);
            var mf = headCornerBarObj.GetComponent<MeshFilter>();
            var mesh = new Mesh();
            mesh.vertices = headCornerBar.Vertices;
            mesh.triangles = headCornerBar.Triangles;
            mesh.uv = headCornerBar.UVS;
            mf.mesh = mesh;
            headCornerBarObj.transform.localPosition = headCornerBar.CenterPtM3;

            var collider = headCornerBarObj.GetComponent<MeshCollider>();
            if (collider == null)
            {
                headCornerBarObj.AddComponent<MeshCollider>();

            }

            var selfManager = headCornerBarObj.GetComponent<SelfManager>();
            selfManager.Vertices4World = headCornerBar.Vertices;
            selfManager.ptNumber = headCornerBar.Vertices.Length;
            selfManager.OwnGameObject = cornerBarGroupObj;
            headCornerBar.AttachObject = headCornerBarObj;
        }


        // The side bar is built like the head bar, under the SideCorner container and with
        // OwnGameObject pointing to the group root.
        var sideCornerBar = cornerBarGroup.SideCornerBar;
        if (sideCornerBar != null)
        {
            // 显示到画板上
            GameObject joinBarObj = Instantiate(_joinBarPrefab) as GameObject;
            joinBarObj.name = "CornerBar";
            joinBarObj.transform.SetParent(SideCornerGroup.transform);
            var mf = joinBarObj.GetComponent<MeshFilter>();
            var mesh = new Mesh();
            mesh.vertices = sideCornerBar.Vertices;
            mesh.triangles = sideCornerBar.Triangles;
            mesh.uv = sideCornerBar.UVS;
            mf.mesh = mesh;
            joinBarObj.transform.localPosition = sideCornerBar.CenterPtM3;

            var collider = joinBarObj.GetComponent<MeshCollider>();
            if (collider == null)
            {
                joinBarObj.AddComponent<MeshCollider>();
            }

            var selfManager = joinBarObj.GetComponent<SelfManager>();
            selfManager.Vertices4World = sideCornerBar.Vertices;
            selfManager.ptNumber = sideCornerBar.Vertices.Length;
            selfManager.OwnGameObject = cornerBarGroupObj;
            sideCornerBar.AttachObject = joinBarObj;
        }

        BoTree<int> itemTree = new BoTree<int>();
        itemTree.Data = _id;
        VirtualCCHelper.DrawTree.AddNode(itemTree);

        int targetID = frameParameter.DependOnID;
        if (targetID >= 0)
        {
            BoTree<int> result = VirtualCCHelper.DrawTree.Nodes
                                    .Where(item => item.Data == targetID)
                                    .FirstOrDefault<BoTree<int>>();
            if (!(result.ReleationData.Any(item => item.Data == _id)))
            {
                result.ReleationData.Add(itemTree);
            }

        }
        // The last steps run in the same order as in AddJoinBarWOFC, leaving CurrentJoinBarCorner
        // on the SideCorner container.
        UpdateStactReleation(_id, cornerBarGroupObj, cornerBarGroup);
        VirtualCCHelper.CurrentJoinBarCorner = SideCornerGroup;
    }


    /// <summary>
    /// Instantiates the corner-angle prefab at the group's origin and sets up its direct children
    /// by name: a child called Line gets a two-point line, a child called CValue gets a position
    /// and a text label, and any other child is left as it comes from the prefab.
    /// </summary>
    void CreateCornorAngleInfo(CornerBarGroup cornerBarGroup, GameObject CornerGroupObj)
    {
        var cornerObj = Instantiate(_cornerPrefab) as GameObject;
        // The two points are local to the Line child and draw a vertical stroke 0.10 long, going
        // down from the origin.
        Vector3[] poses = new Vector3[]
        {
            new Vector3(0,0,0),
            new Vector3(0, -0.10f,0)
        };
        {
            cornerObj.name = "CornerAngleInfo";
            cornerObj.transform.SetParent(CornerGroupObj.transform);
            cornerObj.transform.localPosition = Vector3.zero;
            for (int i = 0; i < cornerObj.transform.childCount; i++)
            {
                var child = cornerObj.transform.GetChild(i);
                // Children are matched by exact name, so renaming them in the prefab leaves them
                // unset without any error.
                if (child.name == "Line")
                {
                    var lineRender = child.GetComponent<LineRenderer>();
                    if (lineRender != null)
                    {
                        // The LineRenderer is filled only when the Line child has one; the text
                        // below is set under the same kind of check.
                        lineRender.SetPositions(poses);
                    }
                }
                else if (child.name == "CValue")
                {
                    // The value text sits 0.05 below the end of the line: (0, -0.10, 0) plus (0,
                    // -0.05, 0) places it at (0, -0.15, 0).
                    child.localPosition = poses[1] + new Vector3(0, -0.05f, 0);
                    var textRender = child.GetComponent<TextMesh>();
                    if (textRender != null)
                    {
                        // The label joins a fixed prefix, the group's CornerAngle and a degree
                        // sign.
                        textRender.text = "转角" + cornerBarGroup.CornerAngle + "°";
                    }
                }
            }
            // Storing the label object on the group gives the model a handle to the label, next to
            // its AttachObject.
            cornerBarGroup.AttachAngleInfoObject = cornerObj;
        }
    }

    /// <summary>
    /// Coroutine that must be started with StartCoroutine; it waits 0.5 seconds of scaled game
    /// time, then sets the target's local rotation to a turn of angle degrees about its Y axis,
    /// replacing its previous local rotation, for example 90 leaves it at Euler (0, 90, 0).
    /// </summary>
    IEnumerator InitCornerAngle(GameObject target, float angle)
    {
        yield return new WaitForSeconds(0.5f);
        target.transform.localRotation = Quaternion.Euler(0, angle, 0);
        // The final yield only ends the coroutine one frame after the rotation is set.
        yield return null;
    }

}
