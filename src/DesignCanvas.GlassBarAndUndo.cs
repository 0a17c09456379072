/*
 * Builds and removes the scene objects for glass panes and bars that sit inside a frame. AddGlass
 * and AddBar look up the owning Frame in VirtualCCHelper.ReleationMap and ask it to create the
 * model element. They then build a Unity mesh from its vertex data, parent the object under the
 * frame's object, and register a node under _id in VirtualCCHelper.DrawTree that is linked to
 * related nodes before UpdateStactReleation is called. AddBar also calls CreateBarInfo, which
 * destroys and recreates the dimension labels that measure the gaps between neighbouring bars.
 * OnUndo reverses this by id: it strips the object from every frame list, detaches its tree node,
 * drops it from the helper maps, destroys it and refreshes the labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.Views;

partial class DesignCanvas : MonoBehaviour
{
    /// <summary>
    /// Resolves the owning frame and lets frm.AddGlass create the model Glass at
    /// parameter.WorldPos. It then builds the scene object, the DrawTree node and one child object
    /// per hole. If the frame returns no struct, or an element that is not a Glass, no object is
    /// created and only the hole blocks are skipped. _id is the key the new tree node is stored
    /// under.
    /// </summary>
    private void AddGlass(GlassParameter parameter, int _id)
    {
        // With no frame reference yet, the frame is fetched by OwnID; a map entry that is not a
        // Frame leaves OwnFrame unchanged.
        if (parameter.OwnFrame == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            Frame ownObj = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (ownObj != null)
            {
                parameter.OwnFrame = ownObj;
            }
        }

        // A frame whose scene object is not attached yet is swapped for the map entry with the
        // same OwnID, so the later SetParent has a transform to use. This line reads
        // parameter.OwnFrame, so OwnFrame must be non-null by this point.
        if (parameter.OwnFrame.AttachObject == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            Frame ownObj = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (ownObj != null)
            {
                parameter.OwnFrame = ownObj;
            }
        }

        GameObject glassObject = null;
        Frame frm = parameter.OwnFrame;

        Glass glass = null;
        // The returned struct carries the new element in ccBase and its neighbours in
        // releationlist; the as cast gives null for any element that is not a Glass.
        CCBaseStruct glassStruct = frm.AddGlass(parameter.WorldPos);
        if (glassStruct != null)
        {
            glass = glassStruct.ccBase as Glass;
        }
        if (glass != null)
        {
            // The glass records the owner id so that later lookups through ReleationMap can reach
            // its frame.
            glass.OwnID = parameter.OwnID;
            glassObject = Instantiate(_glassPrefab) as GameObject;
            // GetGuidHashCode adds a suffix so that sibling glass objects get distinct names.
            glassObject.name = "Glass-" + GetGuidHashCode();

            MeshFilter mf = glassObject.GetComponent<MeshFilter>();
            // The mesh is built from the glass's vertex, triangle, UV and normal arrays; triangle
            // indices must stay inside the vertex array or Unity rejects the assignment.
            Mesh msh = new Mesh();
            msh.vertices = glass.Vertices;
            msh.triangles = glass.Triangles;
            msh.uv = glass.UVS;
            msh.normals = glass.Normals;
            mf.mesh = msh;
            // A MeshCollider is added only when the prefab does not already carry one.
            MeshCollider mc = glassObject.GetComponent<MeshCollider>();
            if (mc == null)
            {
                mc = glassObject.AddComponent<MeshCollider>();
            }

            // Copies each vertex into _vertices4World one to one, so _vertices4World must hold at
            // least Vertices.Length entries or the loop throws IndexOutOfRangeException.
            for (int i = 0; i < glass.Vertices.Length; i++)
            {
                glass._vertices4World[i] = glass.Vertices[i];
            }

            // The object has no parent yet, so this localPosition is its world position; SetParent
            // with its default keeps the world position, so PosOffset3M ends up as the world
            // placement.
            glassObject.transform.localPosition = glass.PosOffset3M;
            // SelfManager receives the type name, the vertex arrays, the point count and a back
            // reference to its own object.
            SelfManager sMger = glassObject.GetComponent<SelfManager>();
            sMger.typeName = glass.TypeName;
            sMger.Vertices4World = glass._vertices4World;
            sMger.Vertices4 = glass.Vertices4;
            sMger.ptNumber = glass.Vertices4World.Length;
            sMger.OwnGameObject = glassObject;
            glassObject.transform.SetParent(frm.AttachObject.transform);
            glass.AttachObject = glassObject;
            // A new DrawTree node keyed by _id stands for this glass in the relation graph.
            BoTree<int> frameTree = new BoTree<int>();
            frameTree.Data = _id;
            VirtualCCHelper.DrawTree.AddNode(frameTree);
            
            // Each related element is mapped back to its id through its scene object, and a
            // negative id means it is not registered and is skipped. The first node with that id
            // gains a link to the new node unless it already links a node whose data is _id.
            // Example: glass 7 next to bar 3 gives node 3 one link to node 7, even if AddGlass
            // runs again.
            glassStruct.releationlist.ForEach(item=>{
                int id = VirtualCCHelper.GetIDByCCGameObject(item.OwnElement.AttachObject);
                if (id >= 0)
                {
                    BoTree<int> tree = VirtualCCHelper.DrawTree.Nodes.Where(item4Tree=>item4Tree.Data == id).FirstOrDefault();
                    if (!tree.ReleationData.Any(item4ReTree => item4ReTree.Data == _id))
                    {
                        tree.ReleationData.Add(frameTree);
                    }
                }
            });
            // Runs after the tree links exist, handing over the id, the new object and the model.
            UpdateStactReleation(_id,glassObject, glass);
        }

        // Circle holes become child objects of the glass, each with a mesh from GetHoleMesh.
        if (glass != null && glass.CircleHoleList != null)
        {
            glass.CircleHoleList.ForEach(item =>
            {
                Vector2 holepos = glass.GetHolePosM(item);
                // Logs the glass centre and the hole position with four decimals.
                Debug.Log(glass.CenterPtM.ToString("F4"));
                Debug.Log(holepos.ToString("F4"));
                GameObject glassHoleObject = Instantiate(_glassHolePrefab) as GameObject;
                glassHoleObject.name = "GlassHole";
                MeshFilter mf = glassHoleObject.GetComponent<MeshFilter>();
                mf.mesh = glass.GetHoleMesh(item);

                glassHoleObject.transform.SetParent(glass.AttachObject.transform);
                // The hole is placed relative to the glass centre, both in metres, and pushed
                // 0.001 along negative z so it does not share the glass plane. Example: centre
                // (1.0, 0.5) and hole (1.2, 0.4) give local (0.2, -0.1, -0.001).
                glassHoleObject.transform.localPosition = new Vector3(holepos.x - glass.CenterPtM.x, holepos.y - glass.CenterPtM.y, -0.001f);
                // Linking the hole model to its object lets later code find or remove the hole
                // object.
                item.AttachObject = glassHoleObject;
            });
        }

        // Rectangular holes are handled the same way with the same prefab; only the source list
        // differs.
        if (glass != null && glass.RectHoleList != null)
        {
            glass.RectHoleList.ForEach(item =>
            {
                Vector2 holepos = glass.GetHolePosM(item);
                Debug.Log(glass.CenterPtM.ToString("F4"));
                Debug.Log(holepos.ToString("F4"));
                GameObject glassHoleObject = Instantiate(_glassHolePrefab) as GameObject;
                glassHoleObject.name = "GlassHole";
                MeshFilter mf = glassHoleObject.GetComponent<MeshFilter>();
                mf.mesh = glass.GetHoleMesh(item);

                glassHoleObject.transform.SetParent(glass.AttachObject.transform);
                glassHoleObject.transform.localPosition = new Vector3(holepos.x - glass.CenterPtM.x, holepos.y - glass.CenterPtM.y, -0.001f);
                item.AttachObject = glassHoleObject;
            });
        }
    }

    /// <summary>
    /// Resolves the frame as AddGlass does, then lets frm.AddBar create a bar at WorldPos with the
    /// given BarPosition. The frame's dimension labels are rebuilt right after the model bar exists
    /// and before its scene object is made. The scene object, its view component, the tree node and
    /// the relation links follow only when a bar was returned.
    /// </summary>
    private void AddBar(BarParameter parameter, int _id)
    {
        if (parameter.OwnFrame == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            Frame ownObj = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (ownObj != null)
            {
                parameter.OwnFrame = ownObj;
            }
        }
       
        if (parameter.OwnFrame.AttachObject == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            Frame ownObj = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (ownObj != null)
            {
                parameter.OwnFrame = ownObj;
            }
        }

        GameObject barObject = null;
        Frame frm = parameter.OwnFrame;

        Assets.Scripts.Comm.Bar bar = null;
        // BarStruct exposes the new bar directly and lists its related elements in releationlist.
        BarStruct barStruct = frm.AddBar(parameter.WorldPos, parameter.BarPosition);
        if (barStruct != null)
        {
            bar = barStruct.bar;
        }
        if (bar != null)
        {
            bar.OwnID = parameter.OwnID;
            if (frm != null)
            {
                // The labels and frame info are refreshed here, before this bar's own GameObject
                // exists.
                CreateBarInfo(frm);
                frm.UpdateInfo();
            }
        }
        
        if (bar != null)
        {
            barObject = Instantiate(_barPrefab) as GameObject;
            // The name joins the bar position enum text and a hash, for example "Vertical-12345".
            barObject.name = bar._barPosition.ToString() +"-"+ GetGuidHashCode();
            
            MeshFilter mf = barObject.GetComponent<MeshFilter>();
            Mesh msh = new Mesh();
            msh.vertices = bar.Vertices;
            msh.triangles = bar.Triangles;
            msh.uv = bar.UVS;
            msh.normals = bar.Normals;
            mf.mesh = msh;
            MeshCollider mc = barObject.GetComponent<MeshCollider>();
            if(mc == null)
            {
                mc = barObject.AddComponent<MeshCollider>();
            }

            // Same one-to-one vertex copy as for glass; _vertices4World must be at least as long
            // as Vertices.
            for (int i = 0; i < bar.Vertices.Length; i++)
            {
                bar._vertices4World[i] = bar.Vertices[i];
            }

            // Set before parenting, so, as with glass, the offset becomes the world position that
            // SetParent keeps.
            barObject.transform.localPosition = bar.PosOffset3M;
            SelfManager sMger = barObject.GetComponent<SelfManager>();
            sMger.Vertices4World = bar._vertices4World;
            sMger.Vertices4 = bar.Vertices4;
            sMger.ptNumber = bar.Vertices4World.Length;
            sMger.OwnGameObject = barObject;

            barObject.transform.SetParent(frm.AttachObject.transform);
            bar.AttachObject = barObject;
            // Only frames whose TypeName is "FrameSA" can produce arc bars; CheckInArc decides
            // using the same position and orientation that created the bar.
            bool isArc = false;
            if (frm.TypeName == "FrameSA")
            {
                isArc = (frm as FrameSA).CheckInArc(parameter.WorldPos, parameter.BarPosition);
            }
            
            // A view is added only when the prefab lacks one, and only a newly added view gets
            // _barType set. On the arc path only vertical bars get an explicit type. On the
            // straight path horizontal and vertical map to their LineBarType, and any other
            // position keeps the component's default.
            if(isArc)
            {
                CCArcBarView barview = barObject.GetComponent<CCArcBarView>();
                if (barview == null)
                {
                    barview = barObject.AddComponent<CCArcBarView>();
                    if(bar._barPosition == BarPosition.Vertical)
                    {
                        barview._barType = LineBarType.Vertical;
                    }
                }
            }
            else
            {
                CCBarView barview = barObject.GetComponent<CCBarView>();
                if (barview == null)
                {
                    barview = barObject.AddComponent<CCBarView>();
                    if (bar._barPosition == BarPosition.Horizental)
                    {
                        barview._barType = LineBarType.Horizental;
                    }
                    else if (bar._barPosition == BarPosition.Vertical)
                    {
                        barview._barType = LineBarType.Vertical;
                    }
                }
            }

            // The tree node for this bar, keyed by _id, is linked exactly as for glass.
            BoTree<int> frameTree = new BoTree<int>();
            frameTree.Data = _id;
            VirtualCCHelper.DrawTree.AddNode(frameTree);

            // Unlike the glass path, every DrawTree node with the matching id is visited, not just
            // the first. The exist flag stops a second link to a node whose data is already _id.
            barStruct.releationlist.ForEach(item => {
                int id = VirtualCCHelper.GetIDByCCGameObject(item.OwnElement.AttachObject);
                if (id >= 0)
                {
                    foreach (var tree in VirtualCCHelper.DrawTree.Nodes)
                    {
                        if(tree.Data == id)
                        {
                            bool exist = false;
                            tree.ReleationData.ForEach(element => {
                                if(element.Data == _id)
                                {
                                    exist = true;
                                }
                            });
                            if(!exist)
                            {
                                tree.ReleationData.Add(frameTree);
                            }
                            
                        }
                    }
                }
            });

            UpdateStactReleation(_id, barObject, bar);
        }
    }

    /// <summary>
    /// Throws away all of the frame's dimension labels and creates one label per gap between
    /// neighbouring bars along each axis, counting the frame's outer bars. A null frame does
    /// nothing. Each label gets a prefab instance parented under the frame, line points, a rounded
    /// distance text and a BarAncillaryData naming the two bars it spans.
    /// </summary>
    private void CreateBarInfo(Frame frm)
    {
        if(frm == null)
        {
            return;
        }

        // Old label objects are destroyed before the lists are cleared; clearing alone would leave
        // them in the scene.
        frm.VBarInfoList.ForEach(item=> {
            Destroy(item.AttachObject);
        });
        frm.VBarInfoList.Clear();

        frm.HBarInfoList.ForEach(item => {
            Destroy(item.AttachObject);
        });
        frm.HBarInfoList.Clear();

        // Vertical bars are measured horizontally. At least one inner vertical bar and a mode
        // other than None are needed.
        if (frm.VBarList != null && frm.VBarList.Count > 0 && frm.VBarInfoMode != VBarInfoModeEnum.None)
        {
            // The outer left and right bars plus the inner ones are sorted by P1M.x, so the labels
            // run left to right. Example: left at 0, inner at 0.6 and right at 1.5 give two
            // labels, 0 to 0.6 and 0.6 to 1.5. The label ends come from AlignPM.x, not P1M.x.
            List<Bar> VList = new List<Bar>();
            VList.Add(frm.leftBar);
            frm.VBarList.ForEach(item => { VList.Add(item); });
            VList.Add(frm.rightBar);
            VList = VList.OrderBy(x => x.P1M.x).ToList();
            for (int vi = 0; vi < VList.Count -1; vi++)
            {
                if (VList.Count == 2)
                {
                    break;
                }
                // By default the label lies on the frame's P2M.y edge facing up; Down mode moves
                // it to the P1M.y edge facing down.
                InfoLabel L = new InfoLabel(new Vector2(VList[vi].AlignPM.x, frm.P2M.y), new Vector2(VList[vi + 1].AlignPM.x, frm.P2M.y), InfoLabelType.Level1, InfoLabelDirection.HorizentalUp);
                if (frm.VBarInfoMode == VBarInfoModeEnum.Down)
                {
                    L = new InfoLabel(new Vector2(VList[vi].AlignPM.x, frm.P1M.y), new Vector2(VList[vi + 1].AlignPM.x, frm.P1M.y), InfoLabelType.Level1, InfoLabelDirection.HorizentalDown);
                }

                // Both the up and down modes use _hUpInfoLabelPrefab.
                GameObject InfoLabelObject = Instantiate(_hUpInfoLabelPrefab) as GameObject;
                // Records the two bars that bound this gap; top and bottom stay null for a
                // horizontal measurement.
                BarAncillaryData bar = InfoLabelObject.AddComponent<BarAncillaryData>();
                bar.TopBar = null;
                bar.DownBar = null;
                bar.LeftBar = VList[vi];
                bar.RightBar = VList[vi + 1];
                float L2Rdis = 0f;

                InfoLabelObject.name = "HInfo" + vi.ToString();
                
                InfoLabelObject.transform.SetParent(frm.AttachObject.transform);
                // Children are matched by name: LLine and RLine get the label's end lines, and
                // CValue is moved to CenterPos and shows the distance. Other children are left as
                // they are.
                for (int i = 0; i < InfoLabelObject.transform.childCount; i++)
                {
                    if (InfoLabelObject.transform.GetChild(i).name == "LLine")
                    {
                        LineRenderer lr = InfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                        if (lr != null)
                        {
                            lr.SetPositions(L.LLineArray);
                        }
                    }
                    else if (InfoLabelObject.transform.GetChild(i).name == "RLine")
                    {
                        LineRenderer lr = InfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                        if (lr != null)
                        {
                            lr.SetPositions(L.RLineArray);
                        }

                    }
                    else if (InfoLabelObject.transform.GetChild(i).name == "CValue")
                    {
                        InfoLabelObject.transform.GetChild(i).transform.position = L.CenterPos;
                        if (L._infoDir == InfoLabelDirection.HorizentalDown || L._infoDir == InfoLabelDirection.HorizentalUp)
                        {
                            // The distance is set only inside the CValue branch, so a prefab
                            // without a CValue child leaves L2Rdis at 0 for the threshold check
                            // below. Horizontal labels use the x difference of P1MM and P2MM.
                            L2Rdis = L.P2MM.x - L.P1MM.x;
                        }
                        else if (L._infoDir == InfoLabelDirection.VerticalLeft || L._infoDir == InfoLabelDirection.VerticalRight)
                        {
                            L2Rdis = L.P2MM.y - L.P1MM.y;
                        }
                        else
                        {
                            L2Rdis = L.P2MM.x - L.P1MM.x;
                        }

                        TextMesh mesh = InfoLabelObject.transform.GetChild(i).GetComponent<TextMesh>();
                        if (mesh != null)
                        {
                            // Rounding happens only when a TextMesh exists, so the threshold test
                            // compares the rounded value then and the raw value otherwise.
                            L2Rdis = VirtualCCHelper.RoundMM(L2Rdis);
                            mesh.text = L2Rdis.ToString(VirtualCCHelper.MMAccuracy);
                            // The text size follows the label level, here always Level1.
                            VirtualCCHelper.UpdateTextSize(mesh, L._infoType);
                        }
                    }
                    else
                    {
                    }
                }

                L.AttachObject = InfoLabelObject;

                // A gap narrower than AncillaryThreshold keeps its object but hides it. It still
                // goes into the list, so the next rebuild destroys it.
                if (L2Rdis < VirtualCCHelper.AncillaryThreshold)
                {
                    InfoLabelObject.SetActive(false);
                }

                frm.VBarInfoList.Add(L);
            }
        }
        // Horizontal bars are measured vertically. The bottom and top outer bars are added and the
        // list is sorted by P1M.y, so the labels run bottom to top.
        if (frm.HBarList != null && frm.HBarList.Count > 0 && frm.HBarInfoMode != HBarInfoModeEnum.None)
        {
            List<Bar> HList = new List<Bar>();
            HList.Add(frm.bottomBar);
            frm.HBarList.ForEach(item => { HList.Add(item); });
            HList.Add(frm.topBar);
            HList = HList.OrderBy(x => x.P1M.y).ToList();
            for (int hi = 0; hi < HList.Count - 1; hi++)
            {
                if (HList.Count == 2)
                {
                    break;
                }
                // By default the label sits on the frame's P1M.x edge facing left; Right mode
                // moves it to the P2M.x edge.
                InfoLabel L = new InfoLabel(new Vector2(frm.P1M.x, HList[hi].AlignPM.y), new Vector2(frm.P1M.x, HList[hi + 1].AlignPM.y), InfoLabelType.Level1, InfoLabelDirection.VerticalLeft);
                if (frm.HBarInfoMode == HBarInfoModeEnum.Right)
                {
                    L = new InfoLabel(new Vector2(frm.P2M.x, HList[hi].AlignPM.y), new Vector2(frm.P2M.x, HList[hi + 1].AlignPM.y), InfoLabelType.Level1, InfoLabelDirection.VerticalRight);
                }

                // Both modes use _vLeftInfoLabelPrefab.
                GameObject InfoLabelObject = Instantiate(_vLeftInfoLabelPrefab) as GameObject;
                BarAncillaryData bar = InfoLabelObject.AddComponent<BarAncillaryData>();
                // HList is sorted by ascending y, so the entry at hi + 1 is the upper bar of the
                // pair.
                bar.TopBar = HList[hi + 1];
                bar.DownBar = HList[hi];
                bar.LeftBar = null;
                bar.RightBar = null;
                InfoLabelObject.name = "VInfo" + hi.ToString();
                InfoLabelObject.transform.SetParent(frm.AttachObject.transform);
                float T2Bdis = 0f;
                for (int i = 0; i < InfoLabelObject.transform.childCount; i++)
                {
                    
                    // TLine and BLine take the upper and lower end lines, matched by child name
                    // like the horizontal case.
                    if (InfoLabelObject.transform.GetChild(i).name == "TLine")
                    {
                        LineRenderer lr = InfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                        if (lr != null)
                        {
                            lr.SetPositions(L.TLineArray);
                        }

                    }
                    else if (InfoLabelObject.transform.GetChild(i).name == "BLine")
                    {
                        LineRenderer lr = InfoLabelObject.transform.GetChild(i).GetComponent<LineRenderer>();
                        if (lr != null)
                        {
                            lr.SetPositions(L.BLineArray);
                        }

                    }
                    else if (InfoLabelObject.transform.GetChild(i).name == "CValue")
                    {
                        InfoLabelObject.transform.GetChild(i).transform.position = L.CenterPos;
                        if (L._infoDir == InfoLabelDirection.HorizentalDown || L._infoDir == InfoLabelDirection.HorizentalUp)
                        {
                            T2Bdis = L.P2MM.x - L.P1MM.x;
                        }
                        else if (L._infoDir == InfoLabelDirection.VerticalLeft || L._infoDir == InfoLabelDirection.VerticalRight)
                        {
                            // Vertical labels use the y difference of P1MM and P2MM; T2Bdis stays
                            // 0 without a CValue child.
                            T2Bdis = L.P2MM.y - L.P1MM.y;
                        }
                        else
                        {
                            T2Bdis = L.P2MM.x - L.P1MM.x;
                        }

                        TextMesh mesh = InfoLabelObject.transform.GetChild(i).GetComponent<TextMesh>();
                        if (mesh != null)
                        {
                            T2Bdis = VirtualCCHelper.RoundMM(T2Bdis);
                            mesh.text = T2Bdis.ToString(VirtualCCHelper.MMAccuracy);
                            VirtualCCHelper.UpdateTextSize(mesh, L._infoType);
                        }
                    }
                    else
                    {
                    }
                }

                L.AttachObject = InfoLabelObject;
                // Same rule as above: narrow gaps are hidden but kept in HBarInfoList for the next
                // rebuild.
                if (T2Bdis < VirtualCCHelper.AncillaryThreshold)
                {
                    InfoLabelObject.SetActive(false);
                }
                frm.HBarInfoList.Add(L);
            }
        }
    }

    /// <summary>
    /// Removes the element registered under _id from every frame list, the relation tree and the
    /// helper maps, then destroys its object. An id with no object does nothing. Matching is by
    /// AttachObject reference, so each model whose attached object is this GameObject is removed.
    /// </summary>
    public void OnUndo(int _id)
    {
        GameObject iterativeObject = VirtualCCHelper.GetCCGameObjectByID(_id);
        if (iterativeObject != null)
        {
            // The id does not say which frame owns the object, so every map entry is checked.
            foreach (var item in VirtualCCHelper.ReleationMap)
            {
                // These type names are handled as a plain Frame. FrameCAS has extra left and right
                // lists and is handled below, and any other type is ignored.
                if (item.Value.TypeName == "Frame" || item.Value.TypeName == "FrameBEW" || item.Value.TypeName == "FrameTR" || item.Value.TypeName == "FrameCA" || item.Value.TypeName == "FrameUC" || item.Value.TypeName == "FrameSA")
                {
                    Frame frm = (item.Value as Frame);
                    if (frm != null)
                    {
                        Bar delBar = null;
                        // Loops run backwards so that RemoveAt does not shift indices still to be
                        // visited; every match is removed, not just the first.
                        for (int i = frm.HBarList.Count - 1; i >= 0; i--)
                        {
                            if (frm.HBarList[i].AttachObject == iterativeObject)
                            {
                                delBar = frm.HBarList[i];
                                frm.HBarList.RemoveAt(i);
                            }
                        }

                        for (int i = frm.VBarList.Count - 1; i >= 0; i--)
                        {
                            if (frm.VBarList[i].AttachObject == iterativeObject)
                            {
                                delBar = frm.VBarList[i];
                                frm.VBarList.RemoveAt(i);
                            }
                        }

                        for (int i = frm.HVBarList.Count - 1; i >= 0; i--)
                        {
                            if (frm.HVBarList[i].AttachObject == iterativeObject)
                            {
                                delBar = frm.HVBarList[i];
                                frm.HVBarList.RemoveAt(i);
                            }
                        }

                        if (delBar != null)
                        {
                            delBar = null;
                        }

                        // Elements kept in CCBaseList that point at the same object are dropped
                        // too.
                        for (int i = frm.CCBaseList.Count - 1; i >= 0; i--)
                        {
                            if (frm.CCBaseList[i].AttachObject == iterativeObject)
                            {
                                frm.CCBaseList.RemoveAt(i);
                            }
                        }

                        // Plain frames clear join and corner bars through DelJoinBarCorner;
                        // FrameCAS filters its join and corner lists directly instead.
                        frm.DelJoinBarCorner(iterativeObject);
                    }
                }
                else if (item.Value.TypeName == "FrameCAS")
                {
                    FrameCAS frm = (item.Value as FrameCAS);
                    if (frm != null)
                    {
                        Bar delBar = null;
                        for (int i = frm.HBarList.Count - 1; i >= 0; i--)
                        {
                            if (frm.HBarList[i].AttachObject == iterativeObject)
                            {
                                delBar = frm.HBarList[i];
                                frm.HBarList.RemoveAt(i);
                            }
                        }

                        for (int i = frm.VBarList.Count - 1; i >= 0; i--)
                        {
                            if (frm.VBarList[i].AttachObject == iterativeObject)
                            {
                                delBar = frm.VBarList[i];
                                frm.VBarList.RemoveAt(i);
                            }
                        }

                        for (int i = frm.HVBarList.Count - 1; i >= 0; i--)
                        {
                            if (frm.HVBarList[i].AttachObject == iterativeObject)
                            {
                                delBar = frm.HVBarList[i];
                                frm.HVBarList.RemoveAt(i);
                            }
                        }

                        // The left and right parts of a FrameCAS keep their own bar lists, and
                        // each is filtered the same way.
                        for (int i = frm.HBarListCASLeft.Count - 1; i >= 0; i--)
                        {
                            if (frm.HBarListCASLeft[i].AttachObject == iterativeObject)
                            {
                                delBar = frm.HBarListCASLeft[i];
                                frm.HBarListCASLeft.RemoveAt(i);
                            }
                        }

                        for (int i = frm.VBarListCASLeft.Count - 1; i >= 0; i--)
                        {
                            if (frm.VBarListCASLeft[i].AttachObject == iterativeObject)
                            {
                                delBar = frm.VBarListCASLeft[i];
                                frm.VBarListCASLeft.RemoveAt(i);
                            }
                        }

                        for (int i = frm.HVBarListCASLeft.Count - 1; i >= 0; i--)
                        {
                            if (frm.HVBarListCASLeft[i].AttachObject == iterativeObject)
                            {
                                delBar = frm.HVBarListCASLeft[i];
                                frm.HVBarListCASLeft.RemoveAt(i);
                            }
                        }


                        for (int i = frm.HBarListCASRight.Count - 1; i >= 0; i--)
                        {
                            if (frm.HBarListCASRight[i].AttachObject == iterativeObject)
                            {
                                delBar = frm.HBarListCASRight[i];
                                frm.HBarListCASRight.RemoveAt(i);
                            }
                        }

                        for (int i = frm.VBarListCASRight.Count - 1; i >= 0; i--)
                        {
                            if (frm.VBarListCASRight[i].AttachObject == iterativeObject)
                            {
                                delBar = frm.VBarListCASRight[i];
                                frm.VBarListCASRight.RemoveAt(i);
                            }
                        }

                        for (int i = frm.HVBarListCASRight.Count - 1; i >= 0; i--)
                        {
                            if (frm.HVBarListCASRight[i].AttachObject == iterativeObject)
                            {
                                delBar = frm.HVBarListCASRight[i];
                                frm.HVBarListCASRight.RemoveAt(i);
                            }
                        }

                        if (delBar != null)
                        {
                            delBar = null;
                        }

                        for (int i = frm.CCBaseList.Count - 1; i >= 0; i--)
                        {
                            if (frm.CCBaseList[i].AttachObject == iterativeObject)
                            {
                                frm.CCBaseList.RemoveAt(i);
                            }
                        }

                        // The left and right element lists are filtered like CCBaseList.
                        for (int i = frm.CCBaseListCASLeft.Count - 1; i >= 0; i--)
                        {
                            if (frm.CCBaseListCASLeft[i].AttachObject == iterativeObject)
                            {
                                frm.CCBaseListCASLeft.RemoveAt(i);
                            }
                        }

                        for (int i = frm.CCBaseListCASRight.Count - 1; i >= 0; i--)
                        {
                            if (frm.CCBaseListCASRight[i].AttachObject == iterativeObject)
                            {
                                frm.CCBaseListCASRight.RemoveAt(i);
                            }
                        }

                        // The join and corner bar totals are filtered here because this branch
                        // does not call DelJoinBarCorner.
                        for (int i = frm.JoinBarTotalList.Count - 1; i >= 0; i--)
                        {
                            if (frm.JoinBarTotalList[i].AttachObject == iterativeObject)
                            {
                                frm.JoinBarTotalList.RemoveAt(i);
                            }
                        }

                        for (int i = frm.CornerBarTotalList.Count - 1; i >= 0; i--)
                        {
                            if (frm.CornerBarTotalList[i].AttachObject == iterativeObject)
                            {
                                frm.CornerBarTotalList.RemoveAt(i);
                            }
                        }
                    }
                }
            }

            // Links to this node are removed from every other node before the node itself leaves
            // DrawTree, so no remaining node points at it.
            BoTree<int> currentTree = VirtualCCHelper.GetBoTree(_id);
            if(currentTree != null)
            {
                VirtualCCHelper.DrawTree.Nodes.ForEach(x => {
                    if (x.Data != _id && x.ReleationData.Contains(currentTree))
                    {
                        x.ReleationData.Remove(currentTree);
                    }
                });
                VirtualCCHelper.DrawTree.Remove(currentTree);
            }
            
            // The ObjectScript entry is keyed by the object; the ReleationMap entry is removed
            // only for a non-negative id.
            VirtualCCHelper.ObjectScript.Remove(iterativeObject);
            if (_id >= 0)
            {
                VirtualCCHelper.ReleationMap.Remove(_id);
            }

            // Unity destroys the object at the end of the frame, so it still exists while
            // UpdateBarInfoLabel runs right after.
            Destroy(iterativeObject);
            UpdateBarInfoLabel();
        }
    }
}
