/*
 * Builds a quick model from the design string in SunHouseHelper.DesignCCData, turns it into Unity
 * objects under this object, then exports the result and removes it again. Start loads the
 * prefabs, and DoCreateQuickObject must run after it because every Instantiate call clones those
 * fields. The JSON becomes an AnyFrame, and the method creates a mesh object for each frame bar
 * and a marker for each position point. It then asks the frame for one added element of the given
 * type and, unless the type is floor, adds a flat outline mesh. SaveAndExit then exports through
 * ComExport, signals success through SunHouseHelper and destroys every child of this object.
 */
using Assets.Comm.Scripts;
using Assets.Scripts.Comm;
using Assets.Scripts;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuickCreateMgr : MonoBehaviour
{
    /// <summary>
    /// Prefab templates loaded from Resources in Start; they stay null until Start has run.
    /// </summary>
    UnityEngine.Object _anyBarPrefab;
    UnityEngine.Object _anyWallPrefab;
    UnityEngine.Object _anyGlassPrefab;
    UnityEngine.Object _posPointPrefab;
    UnityEngine.Object _lqwPrefab;
    // Use this for initialization
    void Start ()
    {
        _anyBarPrefab = Resources.Load("Prefab/AnyFrame/AnyBar", typeof(GameObject));
        _anyWallPrefab = Resources.Load("Prefab/AnyFrame/AnyWall", typeof(GameObject));
        _anyGlassPrefab = Resources.Load("Prefab/AnyFrame/AnyGlass", typeof(GameObject));
        _posPointPrefab = Resources.Load("Prefab/AnyFrame/PosPoint", typeof(GameObject));
        _lqwPrefab= Resources.Load("Prefab/AnyFrame/AnyLQW", typeof(GameObject));
    }

    // Update is called once per frame
    void Update ()
    {

    }

    /// <summary>
    /// 创建快速模型
    /// </summary>
    public void DoCreateQuickObject(string type="wall")
    {
        // The design string wraps a second JSON payload: jsonData.jsonData is parsed again below,
        // and guidString names both the export and the frame container.
        var jsonData = JsonUtility.FromJson<JsonSunRoomData>(SunHouseHelper.DesignCCData);

        AnyBaseParameter baseData = new AnyBaseParameter();
        // The out parameter always replaces the instance created above, and the cast on the next
        // line needs the parsed object to be an AnyFrameParameter at run time.
        CCJsonHelper.FromJson<AnyBaseParameter>(jsonData.jsonData, out baseData);
        SunHouseHelper.ExportName = jsonData.guidString;
        var frame = new AnyFrame((AnyFrameParameter)baseData);
        // This container holds the bars and the added element, and takes this object's layer;
        // parenting it here lets the child sweep in SaveAndExit remove it.
        var frameObject = new GameObject("Frame" + jsonData.guidString);
        frameObject.layer = gameObject.layer;
        frameObject.transform.SetParent(transform);
        frame.AttachObject = frameObject;

        //添加框架
        if (frame.FrameBarGroup != null)
        {
            frame.FrameBarGroup.ForEach(x => {
                // Each bar gets its own Mesh, with double-precision vertices, uvs and normals
                // converted to Unity vectors; the triangle indices are copied unchanged, so they
                // must index the converted vertex array.
                var obj = Instantiate(_anyBarPrefab) as GameObject;
                obj.layer = gameObject.layer;
                obj.name = "FrameBar" + Guid.NewGuid().GetHashCode();
                var meshFilter = obj.GetComponent<MeshFilter>();
                Mesh m = new Mesh();
                m.vertices = CCMathHelper.TransVectorDToVectorArray(x.Vertices);
                m.triangles = x.Triangles;
                m.uv = CCMathHelper.TransVectorDToVectorArray(x.Uvs);
                m.normals = CCMathHelper.TransVectorDToVectorArray(x.Normals);
                meshFilter.mesh = m;

                // A MeshCollider is added only when the prefab has none, so a collider already on
                // the prefab is reused.
                var collider = obj.GetComponent<MeshCollider>();
                if (collider == null)
                {
                    obj.AddComponent<MeshCollider>();
                }
                // The clone has no parent yet, so localPosition acts as a world position, and
                // SetParent below keeps that world position by default.
                obj.transform.localPosition = x.DrawCenterPt3;

                // The prefab must carry AnyBarSelfMgr, or the next line fails.
                var mgr = obj.GetComponent<AnyBarSelfMgr>();
                mgr.Vertices = x.OutLineVertices;
                mgr.OwnGameObject = obj;
                mgr.OwnFrameGameObject = frameObject;
                obj.transform.SetParent(frameObject.transform);
                // The bar data and its GameObject are linked both ways, and the bar also records
                // the frame that owns it.
                x.AttachObject = obj;
                x.OwnElement = frame;
            });
        }
        //添加固定点
        if (frame.PosPointList != null)
        {
            frame.PosPointList.ForEach(item => {
                // Point markers are parented to this object, not to the frame container, and are
                // placed in world space at the frame's outer point selected by the item's Index.
                var obj = Instantiate(_posPointPrefab) as GameObject;
                obj.layer = gameObject.layer;
                obj.name = "PosPoint_" + Guid.NewGuid().GetHashCode();
                obj.transform.SetParent(this.transform);
                obj.transform.position = item.FrameBase.PtOutGroup[item.Index];
                var renderer = obj.GetComponent<MeshRenderer>();
                // new Material copies the loaded asset, so each marker owns its own material.
                renderer.material = new Material(Resources.Load<Material>("Materials/AnyFrame/Mat_PosPoint"));
                obj.GetComponent<PosPointData>().SetData(frame, item.Index);
                item.AttachObject = obj;
            });
        }

        GALSARENDrawBase Object = null;
        // If AddQuick returns null, or its ccBase is not a GALSARENDrawBase, no element object is
        // created, but the fill mesh and the export still run.
        GALSARENBaseStruct objectstruct = frame.AddQuick(type);
        if (objectstruct != null)
        {
            Object = objectstruct.ccBase as GALSARENDrawBase;
        }
        if (Object != null)
        {
            GameObject obj = null;
            // type is compared after ToLower, so it must not be null; wall, floor and xgs all
            // clone the wall prefab and differ only in name prefix, and any other value, such as
            // "Door", clones the glass prefab.
            if (type.ToLower() == "wall")
            {
                obj = Instantiate(_anyWallPrefab) as GameObject;
                obj.name = "AnyWall" + Guid.NewGuid().GetHashCode();
            }
            else if (type.ToLower() == "floor")
            {
                obj = Instantiate(_anyWallPrefab) as GameObject;
                obj.name = "AnyFloor" + Guid.NewGuid().GetHashCode();
            }
            else if (type.ToLower() == "xgs")
            {
                obj = Instantiate(_anyWallPrefab) as GameObject;
                obj.name = "AnyXGS" + Guid.NewGuid().GetHashCode();
            }
            else
            {
                obj = Instantiate(_anyGlassPrefab) as GameObject;
                obj.name = "AnyGlass" + Guid.NewGuid().GetHashCode();
            }
            obj.layer = gameObject.layer;
            var meshFilter = obj.GetComponent<MeshFilter>();
            Mesh m = new Mesh();
            m.vertices = CCMathHelper.TransVectorDToVectorArray(Object.Vertices);
            m.triangles = Object.Triangles;
            m.uv = CCMathHelper.TransVectorDToVectorArray(Object.Uvs);
            m.normals = CCMathHelper.TransVectorDToVectorArray(Object.Normals);
            meshFilter.mesh = m;

            var collider = obj.GetComponent<MeshCollider>();
            if (collider == null)
            {
                obj.AddComponent<MeshCollider>();
            }
            // As with the bars, the position is set before parenting to the frame container, so it
            // acts as a world position.
            obj.transform.localPosition = Object.DrawCenterPt3;

            var mgr = obj.GetComponent<AnyBarSelfMgr>();
            mgr.Vertices = Object.OutLineVertices;
            mgr.OwnGameObject = obj;
            mgr.OwnFrameGameObject = frame.AttachObject;
            obj.transform.SetParent(frame.AttachObject.transform);
            Object.AttachObject = obj;
        }
        ///添加楼枪分
        if (type.ToLower() != "floor")
        {
            List<List<Vector3>> hole = new List<List<Vector3>>();
            List<Vector2d> tempList = new List<Vector2d>();
            // Every type except floor also gets a flat fill mesh built from a copy of the frame's
            // outer outline.
            frame.PtOutGroup.ForEach(item => {
                tempList.Add(item);
            });
            // The copied outline is passed through GetPtOutList with 0.05 before triangulation;
            // the hole list stays empty, so the polygon is filled solid.
            List<Vector2d> ptList = CCMathHelper.GetPtOutList(tempList, 0.05f);

            var polygonList = new List<Vector3>();
            ptList.ForEach(item => {
                polygonList.Add(new Vector3((float)item.x, (float)item.y, (float)0));
            });
            List<GraphTraverse<Vector3>.Triangle> totalTriangles = new List<GraphTraverse<Vector3>.Triangle>();
            totalTriangles = graphUtils.GetAllTriangles(new List<List<Vector3>> { polygonList }, hole);
            // Triangles share no vertices: each contributes three of its own, so 10 triangles give
            // 30 vertices, 30 normals, 30 uvs and indices 0 to 29.
            int vertexCount = totalTriangles.Count * 3;
            Vector3d[] normals=new Vector3d[vertexCount];
            for (int i = 0; i < normals.Length; i++)
            {
                // Every normal points along -z, matching a flat mesh in the z = 0 plane.
                normals[i] = new Vector3d(0, 0, -1);
            }

            //vertices
            List<Vector3d> verticesList = new List<Vector3d>();
            totalTriangles.ForEach(tri => {
                // Corners are added in Q0, Q2, Q1 order, which reverses the triangulator's order
                // and decides which side Unity treats as the front face.
                verticesList.Add(tri.Q0.data);
                verticesList.Add(tri.Q2.data);
                verticesList.Add(tri.Q1.data);
            });

            Vector3d[] vertices = verticesList.ToArray();
            Vector2d[] uvs = new Vector2d[vertexCount];

            var triangles = new int[vertexCount];
            for (int i = 0; i < vertexCount; i++)
            {
                triangles[i] = i;
                // Each uv repeats its vertex's x and y, so the texture is mapped in the same units
                // as the outline.
                uvs[i] = verticesList[i];
            }

            Mesh m = new Mesh();
            m.vertices = CCMathHelper.TransVectorDToVectorArray(vertices);
            m.triangles = triangles;
            m.uv = CCMathHelper.TransVectorDToVectorArray(uvs);
            m.normals = CCMathHelper.TransVectorDToVectorArray(normals);
           
            GameObject obj = Instantiate(_lqwPrefab) as GameObject;
            obj.layer = gameObject.layer;
            obj.name = "LQW" + Guid.NewGuid().GetHashCode();
            // Parented to this object beside the frame container, so the child sweep in
            // SaveAndExit also removes it.
            obj.transform.SetParent(this.transform);
            var meshFilter = obj.GetComponent<MeshFilter>();
            meshFilter.mesh = m;
        }
        // The 3D show mode is set and the frame is recalculated before export; the coroutine lets
        // the new objects exist for a while before ComExport reads them.
        VirtualSunHouseHelper.GALSARENShowMode = ShowMode.ThreeDMode;
        frame.ReCal();
       StartCoroutine(SaveAndExit());
    }
    /// <summary>
    /// Waits 0.1 s, lets ComExport collect references, waits again, exports, then reports success;
    /// ComExport must be on this same GameObject.
    /// </summary>
    IEnumerator SaveAndExit()
    {
        yield return new WaitForSeconds(0.1f);
        ComExport exportObj = GetComponent<ComExport>();
        exportObj.RefrenceGameObject();
        yield return new WaitForSeconds(0.1f);
        var _path = exportObj.DoExport(true);
        Debug.Log("Export Success");
        SunHouseHelper.DesignCCResult = "success";
        // OnCCSave is raised only when a listener is attached.
        if (SunHouseHelper.OnCCSave != null)
        {
            SunHouseHelper.OnCCSave();
        }
        yield return new WaitForSeconds(0.01f);
        // Destroy is deferred to the end of the frame, so childCount does not change during the
        // loop; this removes the frame container, the point markers and the fill mesh created
        // above.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
}
