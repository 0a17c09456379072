/*
 * Holds one editable sun-house model: a 2D canvas outline, pooled lists of 3D vertices, liangs and
 * planes, and lists of flumes, downpipes, walls, stairs, decorations, dimensions, texts and
 * textures, plus scene settings. InitDataFromCanvasBean extrudes the canvas lines into that graph,
 * and the lookup and snapping helpers search the same pools, so a corner shared by several liangs
 * stays one object. Most Add, Del and Change methods hand their inverse call to UndoRedoManager,
 * change the list or field, then dispatch an App event for the scene to react to. Save writes the
 * model with Json.NET, and CreateFromJson reads it back and runs Recovery, which relinks the
 * deserialized copies to pooled instances by ID. Statistics4Baojia walks the same lists to build a
 * quotation JSON from lengths and areas.
 */
using System;
using System.Collections.Generic;
using DestMath;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.U2D;
using UndoMethods;
using Assets.House.Scripts.App.Module.SunHouse.Bean;
using Assets.Scripts.App.Core;
using Assets.Comm.Scripts;
using SunHouse.Event;
using System.IO;
using System.Linq;

namespace SunHouse.Bean
{
    /// <summary>
    /// The ID inherited from SunHouseBaseBean is the key that FindReference matches on when
    /// Recovery relinks references after loading.
    /// </summary>
    public class SunHouseBean : SunHouseBaseBean
    {

        //吸附的距离
        private const float AdsorptionDistance = 0.2f;

        /// <summary>
        /// Set to true by InitDataFromCanvasBean once the canvas outline has been extruded into
        /// vertices, liangs and planes.
        /// </summary>
        public bool CreateFrame;
        /// <summary>
        /// Defaults to -1 until a value is assigned or read from JSON.
        /// </summary>
        public int CustomerId = -1;
        public CanvasBean CanvasBean;
        public string Name;

        //面数据
        public List<SunHouseVertexBean> SunHouseVertexBeans;
        /// <summary>
        /// Together with the vertex list above, these pools own the shared graph: liangs point at
        /// pooled vertices and planes point at pooled liangs, and most lookups here search these
        /// lists.
        /// </summary>
        public List<SunHouseLiangBean> SunHouseLiangBeans;
        public List<SunHousePlaneBean> SunHousePlaneBeans;
        public List<FlumeBean> flumeBeans;
        public List<WallBean> wallBeans;

        public List<DecorationBean> decorationBeans;

        public List<StairsBean> stairsBeans;

        public EnvironmentBean EnvironmentBean;
        public SkyBean SkyBean;

        // 自定义路径
        public List<CustomFlowPathBean> CustomFlowPathBeans;
        // 自定义标注数据
        public List<LengthDimensionBean> dimensionBeans;
        //自定义文本标注数据
        public List<TextDimensionBean> textDimensionBeans;
        // 自定义贴图数据
        public List<CustomTextureBean> CustomTextureBeans;

        // vtext文本
        public List<VTextBean> VTextBeans;

        //型材贴图Url
        #region 各种贴图的Url
        public string XingCaiTextureUrl = string.Empty;
        public string BoLiTextureUrl = string.Empty;
        public string LiQingWaTextureUrl = string.Empty;
        public string ZhuanQiangTextureUrl = string.Empty;
        public string DaLiShiTextureUrl = string.Empty;
        public string QiQiangTextureUrl = string.Empty;
        //地板贴图url
        public string FloorTextureUrl = string.Empty;
        //斜面贴图url
        public string SlantTextureUrl = string.Empty;
        #endregion

        /// <summary>
        /// JsonIgnore keeps this path, and the other JsonIgnore members below, out of the JSON
        /// written by Save.
        /// </summary>
        [JsonIgnore] public string ReportPicPath = string.Empty;

        //落水管
        public List<DownpipeBean> downpipeBeans;

        //单面模式，选中的平面
        [JsonIgnore] public SunHousePlaneBean CopyPlane;

        /// <summary>
        /// Every collection and settings object is created here, so a new house starts empty rather
        /// than null. When Json.NET fills the object, any list missing from the JSON stays as this
        /// empty instance.
        /// </summary>
        public SunHouseBean()
        {
            SunHouseVertexBeans = new List<SunHouseVertexBean>();
            SunHouseLiangBeans = new List<SunHouseLiangBean>();
            SunHousePlaneBeans = new List<SunHousePlaneBean>();
            flumeBeans = new List<FlumeBean>();
            wallBeans = new List<WallBean>();
            CanvasBean = new CanvasBean();

            //装饰模块
            decorationBeans = new List<DecorationBean>();

            //环境设置模块
            EnvironmentBean = new EnvironmentBean();
            //文本模块
            VTextBeans = new List<VTextBean>();

            //天空盒模块
            SkyBean = new SkyBean();
            stairsBeans = new List<StairsBean>();
            downpipeBeans = new List<DownpipeBean>();
            CustomFlowPathBeans = new List<CustomFlowPathBean>();
            dimensionBeans = new List<LengthDimensionBean>();

            textDimensionBeans = new List<TextDimensionBean>();

            CustomTextureBeans = new List<CustomTextureBean>();

        }

        /// <summary>
        /// The current house lives in App.Data.SunHouseData; SetCur and Cur only write and read
        /// that one slot.
        /// </summary>
        public static void SetCur(SunHouseBean sunHouseBean)
        {
            App.Data.SunHouseData.CurSunHouse = sunHouseBean;
        }
        public static SunHouseBean Cur()
        {
            return App.Data.SunHouseData.CurSunHouse;
        }

        // 判断是否需要存储front 没有型材不存储
        public bool NeedSave()
        {
            // A house whose canvas has no lines is treated as having nothing worth saving.
            return CanvasBean.CanvasLineBeans.Count > 0;
        }
        /// <summary>
        /// Returns the first plane whose IsFloor is true and sets the out value to null when there
        /// is none, so callers should test the bool before using the plane.
        /// </summary>
        public bool HasFloorBean(out SunHousePlaneBean floorPlaneBean)
        {
            for (int i = 0; i < SunHousePlaneBeans.Count; i++)
            {
                if (SunHousePlaneBeans[i].IsFloor())
                {
                    floorPlaneBean = SunHousePlaneBeans[i];
                    return true;
                }
            }
            floorPlaneBean = null;
            return false;
        }

        /// <summary>
        /// Extrudes each canvas line into a vertical quad. For a line from (0,0,0) to (4,0,0) with
        /// height 3 the corners are a=(0,0,0), b=(4,0,0), c=(0,3,0) and d=(4,3,0), joined by liangs
        /// a-c, b-d, c-d and a-b. Vertices, liangs and planes go straight into the pools, with no
        /// undo entries and no events.
        /// </summary>
        public void InitDataFromCanvasBean(float height = 3)
        {
            CreateFrame = true;
            SunHousePlaneBean topPlane = new SunHousePlaneBean();
            SunHousePlaneBean btmPlane = new SunHousePlaneBean();
            CanvasBean.CanvasLineBeans.ForEach(line =>
            {
                // GetOrCreateVertex returns the pooled vertex when a previous line already made
                // that point, so adjacent lines share corner objects; a new vertex is only pooled
                // by the checks below.
                var a = GetOrCreateVertex(line.Start.Point);
                var b = GetOrCreateVertex(line.End.Point);
                var c = GetOrCreateVertex(line.Start.Point + Vector3.up * height);
                var d = GetOrCreateVertex(line.End.Point + Vector3.up * height);
                // CanAddVertex compares by reference, so a vertex taken from the pool is not added
                // twice.
                if (CanAddVertex(a))
                {
                    SunHouseVertexBeans.Add(a);
                }
                if (CanAddVertex(b))
                {
                    SunHouseVertexBeans.Add(b);
                }
                if (CanAddVertex(c))
                {
                    SunHouseVertexBeans.Add(c);
                }
                if (CanAddVertex(d))
                {
                    SunHouseVertexBeans.Add(d);
                }

                // The four vertices are pooled before this point, so GetOrCreateLiang finds them
                // and new liangs point at pooled vertices; an existing liang is returned in either
                // direction.
                var l1 = GetOrCreateLiang(a.Point, c.Point);
                var l2 = GetOrCreateLiang(b.Point, d.Point);
                var l3 = GetOrCreateLiang(c.Point, d.Point);
                var l4 = GetOrCreateLiang(a.Point, b.Point);
                if (CanAddLiang(l1))
                {
                    SunHouseLiangBeans.Add(l1);
                }
                if (CanAddLiang(l2))
                {
                    SunHouseLiangBeans.Add(l2);
                }
                if (CanAddLiang(l3))
                {
                    SunHouseLiangBeans.Add(l3);
                }
                if (CanAddLiang(l4))
                {
                    SunHouseLiangBeans.Add(l4);
                }

                // The side plane holds its liangs in the order vertical a-c, vertical b-d, top
                // c-d, bottom a-b.
                var plane = new SunHousePlaneBean();
                plane.SunHouseLiangBeans.Add(l1);
                plane.SunHouseLiangBeans.Add(l2);
                plane.SunHouseLiangBeans.Add(l3);
                plane.SunHouseLiangBeans.Add(l4);
                SunHousePlaneBeans.Add(plane);

                //创建顶面墙面
                topPlane.SunHouseLiangBeans.Add(l3);
                // Every line's top liang goes into one shared top plane and every bottom liang
                // into one shared bottom plane, so a closed outline gives a roof face and a base
                // face.
                btmPlane.SunHouseLiangBeans.Add(l4);

                // CreateWall may return null, in which case no wall is recorded for this line.
                var wall = line.CreateWall();
                if (wall != null)
                {
                    this.wallBeans.Add(wall);
                }

            });
            // The top and bottom planes are added only after the loop, once they hold liangs from
            // every line; an empty canvas still adds two empty planes.
            SunHousePlaneBeans.Add(topPlane);
            SunHousePlaneBeans.Add(btmPlane);
        }

        /// <summary>
        /// A new vertex made here is not added to SunHouseVertexBeans; the caller decides whether
        /// to pool it. Unity's Vector3 == tolerates tiny float differences, so nearly equal points
        /// match.
        /// </summary>
        public SunHouseVertexBean GetOrCreateVertex(Vector3 point)
        {
            var ret = SunHouseVertexBeans.Find((bean) => bean.Point == point);
            if (ret == null)
            {
                ret = new SunHouseVertexBean(point);
            }
            return ret;
        }

        /// <summary>
        /// The lookup ignores direction, so (start, end) and (end, start) return the same liang; a
        /// new liang is not pooled here either.
        /// </summary>
        public SunHouseLiangBean GetOrCreateLiang(Vector3 start, Vector3 end)
        {
            var ret = FindLiangByStartEnd(start, end);
            if (ret == null)
            {
                ret = new SunHouseLiangBean
                {
                    Start = GetOrCreateVertex(start),
                    End = GetOrCreateVertex(end),
                };
            }
            return ret;
        }

        public SunHouseVertexBean FindVertex(Vector3 point)
        {
            return SunHouseVertexBeans.Find(bean => bean.Point == point);
        }

        public Bounds GetBounds()
        {
            var points = new List<Vector3>();
            SunHouseVertexBeans.ForEach(v => points.Add(v.Point));
            return points.GetBounds();
        }

        /// <summary>
        /// Linear search over all liangs that returns the first one joining the two points in
        /// either order, or null.
        /// </summary>
        public SunHouseLiangBean FindLiangByStartEnd(Vector3 start, Vector3 end)
        {
            for (int i = 0; i < SunHouseLiangBeans.Count; i++)
            {
                var liang = SunHouseLiangBeans[i];
                var a = liang.Start.Point == start && liang.End.Point == end;
                var b = liang.Start.Point == end && liang.End.Point == start;
                if (a || b)
                {
                    return liang;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects every plane that contains the liang, so a liang shared by two faces yields
        /// both; the result is empty when none match.
        /// </summary>
        public List<SunHousePlaneBean> FindPlaneByLiang(SunHouseLiangBean liang)
        {
            var ret = new List<SunHousePlaneBean>();
            SunHousePlaneBeans.ForEach(plane =>
            {
                if (plane.ContainsLiang(liang))
                {
                    ret.Add(plane);
                }
            });
            return ret;
        }

        public List<SunHouseLiangBean> FindLinagByVertex(SunHouseVertexBean vertex)
        {
            var ret = new List<SunHouseLiangBean>();
            SunHouseLiangBeans.ForEach(liang =>
            {
                if (liang.ContainsVertex(vertex))
                {
                    ret.Add(liang);
                }
            });
            return ret;
        }

        /// <summary>
        /// True when no liang uses the vertex; an empty liang list makes every vertex alone.
        /// </summary>
        public bool VertexIsAlone(SunHouseVertexBean vertex)
        {
            var ret = true;
            SunHouseLiangBeans.ForEach(liang =>
            {
                if (liang.ContainsVertex(vertex))
                {
                    ret = false;
                }
            });
            return ret;
        }

        /// <summary>
        /// A liang counts as alone when either end is used by exactly one liang, normally itself
        /// when it is pooled. For a chain A-B-C, liang A-B is alone because A touches only it,
        /// while in a closed triangle no liang is alone.
        /// </summary>
        public bool LiangIsAlone(SunHouseLiangBean liang)
        {
            var l1 = FindLinagByVertex(liang.Start);
            if (l1.Count == 1)
            {
                return true;
            }
            l1 = FindLinagByVertex(liang.End);
            if (l1.Count == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gathers every liang with a dangling end, in pool order.
        /// </summary>
        public List<SunHouseLiangBean> GetAloneLiangList()
        {
            var ret = new List<SunHouseLiangBean>();
            SunHouseLiangBeans.ForEach(liang =>
            {
                if (LiangIsAlone(liang))
                {
                    ret.Add(liang);
                }
            });
            return ret;
        }

        public List<SunHousePlaneBean> FindPlaneByPoints(List<Vector3> points)
        {
            var planes = new List<SunHousePlaneBean>();
            SunHousePlaneBeans.ForEach(plane =>
            {
                if (plane.ContainsPoints(points))
                {
                    planes.Add(plane);
                }
            });
            return planes;
        }

        // 获取在吸附范围内的值
        private List<float> GetInAdsorption(float value, List<float> list, float adsorptionDistance)
        {
            // Keeps each value within the distance, inclusive, in list order and with duplicates;
            // AdsorptionUtil.GetAdsorption then picks the snapped value from these candidates.
            List<float> ret = new List<float>();
            list.ForEach(v =>
            {
                var abs = Math.Abs(v - value);
                if (abs <= adsorptionDistance)
                {
                    ret.Add(v);
                }
            });
            return ret;
        }

        /// <summary>
        /// Snaps only the x coordinate to vertex x values within the distance. For x=1.15 and
        /// vertex x values 1.0, 1.3 and 2.0 with distance 0.2, the candidates are 1.0 and 1.3 (both
        /// 0.15 away), and y and z pass through unchanged.
        /// </summary>
        public Vector3 GetXAdsorption(Vector3 point, float adsorptionDistance = AdsorptionDistance)
        {
            var xList = new List<float>();
            SunHouseVertexBeans.ForEach(vertex => xList.Add(vertex.Point.x));
            var w = GetInAdsorption(point.x, xList, adsorptionDistance);
            var x = AdsorptionUtil.GetAdsorption(point.x, w);
            return new Vector3(x, point.y, point.z);
        }

        /// <summary>
        /// Same scheme as GetXAdsorption on the y axis; GetZAdsorption below does it on z.
        /// </summary>
        public Vector3 GetYAdsorption(Vector3 point, float adsorptionDistance = AdsorptionDistance)
        {
            var YList = new List<float>();
            SunHouseVertexBeans.ForEach(vertex => YList.Add(vertex.Point.y));
            var a = GetInAdsorption(point.y, YList, adsorptionDistance);
            var y = AdsorptionUtil.GetAdsorption(point.y, a);
            return new Vector3(point.x, y, point.z);
        }

        public Vector3 GetZAdsorption(Vector3 point, float adsorptionDistance = AdsorptionDistance)
        {
            var ZList = new List<float>();
            SunHouseVertexBeans.ForEach(vertex => ZList.Add(vertex.Point.z));
            var a = GetInAdsorption(point.z, ZList, adsorptionDistance);
            var z = AdsorptionUtil.GetAdsorption(point.z, a);
            return new Vector3(point.x, point.y, z);
        }

        //通过顶点构建路径
        public List<Vector3> GetPathFromVertexPath(List<SunHouseVertexBean> vertexs, float density = 1f)
        {
            // Caps the curve samples taken per segment when density is below 1.
            var DefaultNumber = 10;

            var pathPoints = new List<Vector3>();
            // Each segment adds its start point, so inner vertices appear once and the final end
            // point is added after the loop. A single vertex skips the loop and returns just that
            // point; an empty list fails at the last-index access below.
            for (int i = 0; i < vertexs.Count - 1; i++)
            {
                var start = vertexs[i];
                var end = vertexs[i + 1];
                var liang = FindLiangByStartEnd(start.Point, end.Point);
                pathPoints.Add(start.Point);


                // Straight segments and pairs with no pooled liang add no points in between; only
                // a liang where IsHuLiang is true is sampled.
                if (liang != null && liang.IsHuLiang())
                {
                    var listP = liang.GetLiangPath(true, true);
                    // The liang path may run end to start, so it is reversed to follow the walking
                    // direction from this segment's start vertex.
                    if (listP[0] != start.Point)
                    {
                        listP.Reverse();
                    }
                    // Drops the first and last points, which are the segment's own vertices and
                    // are added elsewhere; this needs the curve path to hold at least two points.
                    var listP2 = listP.GetRange(1, listP.Count - 2);
                    // Clamping maps density into 0.1 to 1. With 30 inner points and density 0.5,
                    // num is 15 and then capped to 10; at density 1, num stays 30 with no cap.
                    density = Mathf.Clamp(density, 0.1f, 1f);
                    var num = (int)(listP2.Count * density);
                    if (density < 1f)
                    {
                        if (num > 10)
                        {
                            num = DefaultNumber;
                        }
                    }
                    // Integer division gives the step between kept points. For 30 inner points and
                    // num 10 the step is 30/11=2, and for num 30 it is 0, raised to 1.
                    var intervalNum = listP2.Count / (num + 1);
                    if (intervalNum < 1)
                    {
                        intervalNum = 1;
                    }
                    // The loop starts at index 1 and keeps every index divisible by the step. With
                    // 30 points and step 2 it keeps indices 2 to 28, which is 14 points; with step
                    // 1 it keeps indices 1 to 29.
                    for (int j = 1; j < listP2.Count; j++)
                    {
                        if (j % intervalNum == 0)
                        {
                            pathPoints.Add(listP2[j]);
                        }
                    }
                }
            }
            // The last vertex closes the path, since the loop only ever adds segment starts.
            pathPoints.Add(vertexs[vertexs.Count - 1].Point);
            return pathPoints;
        }

        /// <summary>
        /// Reference comparison: a different object at the same point still passes this check.
        /// </summary>
        private bool CanAddVertex(SunHouseVertexBean vertex)
        {
            var ret = SunHouseVertexBeans.Find(itr => itr == vertex);
            return ret == null;
        }
        public void CheckVertexCount()
        {
            if (SunHouseVertexBeans.Count > 20)
            {
            }
        }
        /// <summary>
        /// Skips a vertex that is already pooled. Otherwise it registers DelVertex as the undo,
        /// pools the vertex and dispatches CreateVertexEvent, in that order.
        /// </summary>
        public void AddVertex(SunHouseVertexBean vertex)
        {
            if (!CanAddVertex(vertex)) return;
            Debug.Log("添加顶点");
            UndoRedoManager.Instance().Push(DelVertex, vertex, "删除点");

            SunHouseVertexBeans.Add(vertex);
            CheckVertexCount();
            App.Dispatch(new CreateVertexEvent(CreateVertexEvent.Type.CreateVertex, vertex));
        }

        /// <summary>
        /// No presence check runs here: the undo entry and RemoveVertexEvent are produced even when
        /// the vertex is not in the pool. Liangs that use the vertex are left untouched.
        /// </summary>
        public void DelVertex(SunHouseVertexBean vertex)
        {
            Debug.Log("删除顶点");
            UndoRedoManager.Instance().Push(AddVertex, vertex, "添加点");

            SunHouseVertexBeans.Remove(vertex);
            App.Dispatch(new RemoveVertexEvent(RemoveVertexEvent.Type.RemoveVertex, vertex));
        }

        private bool CanAddLiang(SunHouseLiangBean liang)
        {
            // Unlike the vertex check, this matches by position: any pooled liang containing both
            // end points blocks the add, even a different object.
            var ret = SunHouseLiangBeans.Find(itr => itr.ContainsPoint(liang.Start.Point) && itr.ContainsPoint(liang.End.Point));
            return ret == null;
        }

        public void AddLiang(SunHouseLiangBean liang)
        {
            if (!CanAddLiang(liang)) return;
            Debug.Log("添加梁");
            UndoRedoManager.Instance().Push(DelLiang, liang, "删除梁");
            SunHouseLiangBeans.Add(liang);
            App.Dispatch(new CreateLiangEvent(CreateLiangEvent.Type.CreateLiang, liang));
        }

        public void DelLiang(SunHouseLiangBean liang)
        {
            Debug.Log("删除梁");
            UndoRedoManager.Instance().Push(AddLiang, liang, "添加梁");
            SunHouseLiangBeans.Remove(liang);
            App.Dispatch(new RemoveLiangEvent(RemoveLiangEvent.Type.RemoveLiang, liang));
        }


        private bool CanAddPlane(SunHousePlaneBean plane)
        {
            // A plane is rejected when it is not a single path or when SamePlane matches any
            // existing plane.
            if (!plane.IsSinglePath()) return false;
            for (int i = 0; i < SunHousePlaneBeans.Count; i++)
            {
                if (SunHousePlaneBeans[i].SamePlane(plane)) return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false without an undo entry or event when CanAddPlane rejects the plane, so
        /// callers can tell whether it was added.
        /// </summary>
        public bool AddPlane(SunHousePlaneBean plane)
        {
            if (!CanAddPlane(plane)) return false;
            UndoRedoManager.Instance().Push(DelPlane, plane, "删除面");
            SunHousePlaneBeans.Add(plane);
            App.Dispatch(new CreatePlaneEvent(CreatePlaneEvent.Type.CreatePlane, plane));
            return true;
        }

        public void DelPlane(SunHousePlaneBean plane)
        {
            Debug.Log("删除顶点");
            // The lambda wraps AddPlane because AddPlane returns bool; re-adding still passes
            // through CanAddPlane.
            UndoRedoManager.Instance().Push(addPlane => { AddPlane(addPlane); }, plane, "添加面");
            SunHousePlaneBeans.Remove(plane);
            App.Dispatch(new RemovePlaneEvent(RemovePlaneEvent.Type.RemovePlane, plane));
        }

        // 增加水路
        private bool CanAddFlume(FlumeBean flume)
        {
            // A flume needs a path of at least two points and must not already be in the list,
            // compared by Contains.
            if (flume.Path.Count < 2) return false;
            if (flumeBeans.Contains(flume)) return false;
            return true;
        }

        public void AddFlume(FlumeBean flume, bool enableUndoredo = true)
        {
            if (!CanAddFlume(flume)) return;
            // When enableUndoredo is false nothing is recorded; the inverse call recorded here
            // always passes true, so it records its own inverse when run.
            if (enableUndoredo) UndoRedoManager.Instance().Push(delFlume => DelFlume(delFlume, true), flume, "删除水槽");

            flumeBeans.Add(flume);
            App.Dispatch(new FlumeEvent(FlumeEvent.Type.Create, flume));
        }

        // 删除水路
        private bool CanDelFlume(FlumeBean flume)
        {
            return flumeBeans.Contains(flume);
        }

        public void DelFlume(FlumeBean flume, bool enableUndoredo = true)
        {
            if (!CanDelFlume(flume)) return;

            if (enableUndoredo) UndoRedoManager.Instance().Push(addFlume => AddFlume(addFlume, true), flume, "添加水槽");
            flumeBeans.Remove(flume);
            App.Dispatch(new FlumeEvent(FlumeEvent.Type.Remove, flume));
        }

        private bool canAddDownpipe(DownpipeBean bean)
        {
            // A downpipe needs at least two path points and two profile points and must not
            // already be listed; DelDownpipe only acts on listed ones.
            if (downpipeBeans.Contains(bean) || bean.Path.Count < 2 || bean.Profile.Count < 2) return false;
            return true;
        }
        private bool canDelDownpipe(DownpipeBean bean)
        {
            return downpipeBeans.Contains(bean);
        }
        public void AddDownpipe(DownpipeBean downpipeBean, bool enableUndoredo = true)
        {
            if (!canAddDownpipe(downpipeBean)) return;
            if (enableUndoredo)
            {
                UndoRedoManager.Instance().Push(delDownpipe => DelDownpipe(delDownpipe, true), downpipeBean, "删除落水管");
            }
            downpipeBeans.Add(downpipeBean);
            App.Dispatch(new DownpipeEvent(DownpipeEvent.Type.Create, downpipeBean));
        }
        public void DelDownpipe(DownpipeBean downpipeBean, bool enableUndoredo = true)
        {
            if (!canDelDownpipe(downpipeBean)) return;
            if (enableUndoredo)
            {
                UndoRedoManager.Instance().Push(addDownpipe => AddDownpipe(addDownpipe, true), downpipeBean, "添加落水管");
            }
            downpipeBeans.Remove(downpipeBean);
            App.Dispatch(new DownpipeEvent(DownpipeEvent.Type.Remove, downpipeBean));
        }

        public void AddStairs(StairsBean stairs)
        {
            UndoRedoManager.Instance().Push(DelStairs, stairs, "删除楼梯");
            stairsBeans.Add(stairs);
            App.Dispatch(new StairsEvent(StairsEvent.Type.Create, stairs));
        }

        public void FlipStair(StairsBean stairs)
        {
            // Flipping is its own inverse, so FlipStair is registered as its own undo. The Remove
            // event, the toggle of IsFlip and the Create event run in that order, so listeners
            // rebuild the stair with the new orientation.
            UndoRedoManager.Instance().Push(FlipStair, stairs, "楼梯校准");
            App.Dispatch(new StairsEvent(StairsEvent.Type.Remove, stairs));
            stairs.IsFlip = !stairs.IsFlip;
            App.Dispatch(new StairsEvent(StairsEvent.Type.Create, stairs));
        }

        public void DelStairs(StairsBean stairs)
        {
            UndoRedoManager.Instance().Push(AddStairs, stairs, "创建楼梯");
            stairsBeans.Remove(stairs);
            App.Dispatch(new StairsEvent(StairsEvent.Type.Remove, stairs));
        }

        public void ChangeStairMat(StairsBean stairs)
        {
            // Only the ChangeMat event is dispatched here; any material data on the stair is
            // expected to be set by the caller before this call.
            UndoRedoManager.Instance().Push(ChangeStairMat, stairs, "更新楼梯");
            App.Dispatch(new StairsEvent(StairsEvent.Type.ChangeMat, stairs));
        }

        public void ChangeSky(SkyBean skyBean)
        {
            // The undo receives the current SkyBean field, not the argument, so running it
            // restores the previous sky.
            UndoRedoManager.Instance().Push(ChangeSky, SkyBean, "改变天空盒");

            SkyBean = skyBean;
            App.Dispatch(new SkyEvent(SkyEvent.Type.UpdateSky, skyBean));
        }

        // 增加及删除墙面
        public void AddWall(WallBean wallBean)
        {
            // AddWall and DelWall register each other as inverses and perform no duplicate or
            // presence checks.
            UndoRedoManager.Instance().Push(DelWall, wallBean, "删除墙");
            wallBeans.Add(wallBean);
            App.Dispatch(new WallEvent(WallEvent.Type.Create, wallBean));
        }

        //删除墙面
        public void DelWall(WallBean wallBean)
        {
            UndoRedoManager.Instance().Push(AddWall, wallBean, "增加墙");
            wallBeans.Remove(wallBean);
            App.Dispatch(new WallEvent(WallEvent.Type.Remove, wallBean));
        }

        // 增加装饰模型
        public void AddDecoration(DecorationBean decorationBean)
        {
            UndoRedoManager.Instance().Push(DelDecoration, decorationBean, "删除装饰模型");

            decorationBeans.Add(decorationBean);
            App.Dispatch(new DecorationEvent(DecorationEvent.Type.Create, decorationBean));
        }

        // 删除装饰模型
        public void DelDecoration(DecorationBean decorationBean)
        {
            UndoRedoManager.Instance().Push(AddDecoration, decorationBean, "增加装饰模型");
            decorationBeans.Remove(decorationBean);
            App.Dispatch(new DecorationEvent(DecorationEvent.Type.Remove, decorationBean));
        }

        /// <summary>
        /// Like flumes, a custom flow path must be new to the list and have at least two path
        /// points.
        /// </summary>
        private bool CanAddCustomFlowPath(CustomFlowPathBean bean)
        {
            if (CustomFlowPathBeans.Contains(bean)) return false;
            if (bean.Path.Count < 2) return false;
            return true;
        }

        public void AddCustomFlowPath(CustomFlowPathBean bean, bool enableUndoredo = true)
        {
            if (!CanAddCustomFlowPath(bean)) return;
            if (enableUndoredo)
            {
                UndoRedoManager.Instance().Push(delBean => DelCustomFlowPath(delBean, true), bean, "删除自定义路径跟随");
            }

            CustomFlowPathBeans.Add(bean);
            App.Dispatch(new CreateCustomFlowPathEvent(CreateCustomFlowPathEvent.Type.CreateCustomFlowPath, bean));
        }

        private bool CanDelCustomFlowPath(CustomFlowPathBean bean)
        {
            return CustomFlowPathBeans.Contains(bean);
        }
        public void DelCustomFlowPath(CustomFlowPathBean bean, bool enableUndoredo = true)
        {
            if (!CanDelCustomFlowPath(bean)) return;
            if (enableUndoredo)
            {
                UndoRedoManager.Instance().Push(addBean => AddCustomFlowPath(addBean, true), bean, "添加自定义路径跟随");
            }
            CustomFlowPathBeans.Remove(bean);
            App.Dispatch(new RemoveCustomFlowPathEvent(RemoveCustomFlowPathEvent.Type.RemoveCustomFlowPath, bean));
        }

        //更改环境
        public void ChangeEnvironment(EnvironmentBean environmentBean)
        {
            // The previous EnvironmentBean is captured for undo before the field is replaced.
            UndoRedoManager.Instance().Push(ChangeEnvironment, this.EnvironmentBean, "改变场景");

            this.EnvironmentBean = environmentBean;
            App.Dispatch(new EnvironmentEvent(EnvironmentEvent.Type.UpdateEnv, environmentBean));
        }

        //添加台如标注
        public void AddDimension(LengthDimensionBean lengthDimensionBean)
        {
            // Dimensions, text dimensions, custom textures and VTexts all follow the same pattern
            // with no checks: record the opposite call, change the list, dispatch Create or
            // Delete/Remove.
            UndoRedoManager.Instance().Push(DelDimension, lengthDimensionBean, "添加标注");

            dimensionBeans.Add(lengthDimensionBean);
            App.Dispatch(new LengthDimensionEvent(LengthDimensionEvent.Type.Create, lengthDimensionBean));
        }
        //删除台如标注
        public void DelDimension(LengthDimensionBean lengthDimensionBean)
        {
            UndoRedoManager.Instance().Push(AddDimension, lengthDimensionBean, "删除标注");
            dimensionBeans.Remove(lengthDimensionBean);
            App.Dispatch(new LengthDimensionEvent(LengthDimensionEvent.Type.Delete, lengthDimensionBean));
        }

        //添加文本标注
        public void AddTextDimension(TextDimensionBean textDimensionBean)
        {
            UndoRedoManager.Instance().Push(DelTextDimension, textDimensionBean, "删除文本标注");

            textDimensionBeans.Add(textDimensionBean);
            App.Dispatch(new TextDimensionEvent(TextDimensionEvent.Type.Create, textDimensionBean));
        }

        //删除文本标注
        public void DelTextDimension(TextDimensionBean textDimensionBean)
        {
            UndoRedoManager.Instance().Push(AddTextDimension, textDimensionBean, "添加文本标注");
            textDimensionBeans.Remove(textDimensionBean);
            App.Dispatch(new TextDimensionEvent(TextDimensionEvent.Type.Delete, textDimensionBean));
        }

        //添加贴图
        public void AddCustomTexture(CustomTextureBean bean)
        {
            UndoRedoManager.Instance().Push(DelCustomTexture, bean, "删除贴图");

            CustomTextureBeans.Add(bean);
            App.Dispatch(new CustomTextureEvent(CustomTextureEvent.Type.Create, bean));
        }

        //删除贴图
        public void DelCustomTexture(CustomTextureBean bean)
        {
            UndoRedoManager.Instance().Push(AddCustomTexture, bean, "添加贴图");
            CustomTextureBeans.Remove(bean);
            App.Dispatch(new CustomTextureEvent(CustomTextureEvent.Type.Remove, bean));
        }

        // 增加vtext文本
        public void AddVText(VTextBean bean)
        {
            UndoRedoManager.Instance().Push(DelVText, bean, "删除3D文本");

            VTextBeans.Add(bean);
            App.Dispatch(new VTextEvent(VTextEvent.Type.Create, bean));
        }

        // 删除vtext文本
        public void DelVText(VTextBean bean)
        {
            UndoRedoManager.Instance().Push(AddVText, bean, "增加3D文本");
            VTextBeans.Remove(bean);
            App.Dispatch(new VTextEvent(VTextEvent.Type.Delete, bean));
        }


        //型材贴图
        public void SetXingCaiTextureUrl(string textureUrl)
        {
            // A null or empty URL does not clear the field: it calls Change(0) on the first entry
            // of the matching material list, when that list has any, and returns with no undo
            // entry or event. The other texture setters below repeat this with their own list and
            // event type.
            if (textureUrl == null || textureUrl.Length == 0)
            {
                var list = App.Data.MatData.XingCaiList;
                if (list.Count > 0)
                {
                    list[0].Change(0);
                }

                return;
            }

            // The old URL is recorded for undo. Since the field starts as string.Empty, undoing
            // the first change passes an empty string and takes the branch above.
            UndoRedoManager.Instance().Push(SetXingCaiTextureUrl, XingCaiTextureUrl, "更改型材材质");
            XingCaiTextureUrl = textureUrl;
            App.Dispatch(new EffectEvent(EffectEvent.Type.ChangeXingcaiMat, textureUrl));
        }

        //玻璃贴图
        public void SetBoLiTextureUrl(string textureUrl)
        {
            if (textureUrl == null || textureUrl.Length == 0)
            {
                var list = App.Data.MatData.BoliList;
                if (list.Count > 0)
                {
                    list[0].Change(0);
                }

                return;
            }

            UndoRedoManager.Instance().Push(SetBoLiTextureUrl, BoLiTextureUrl, "更改玻璃材质");

            BoLiTextureUrl = textureUrl;
            App.Dispatch(new EffectEvent(EffectEvent.Type.ChangeBoliMat, textureUrl));
        }

        //沥青瓦贴图
        public void SetLiQingWaTextureUrl(string textureUrl)
        {
            if (textureUrl == null || textureUrl.Length == 0)
            {
                var list = App.Data.MatData.LQWList;
                if (list.Count > 0)
                {
                    list[0].Change(0);
                }

                return;
            }
            UndoRedoManager.Instance().Push(SetLiQingWaTextureUrl, LiQingWaTextureUrl, "更改沥青瓦材质");

            LiQingWaTextureUrl = textureUrl;
            App.Dispatch(new EffectEvent(EffectEvent.Type.ChangeLqwMat, textureUrl));
        }

        //砖墙贴图
        public void SetZhuanQiangTextureUrl(string textureUrl)
        {
            if (textureUrl == null || textureUrl.Length == 0)
            {
                var list = App.Data.MatData.ZhuangQiangList;
                if (list.Count > 0)
                {
                    list[0].Change(0);
                }

                return;
            }
            UndoRedoManager.Instance().Push(SetZhuanQiangTextureUrl, ZhuanQiangTextureUrl, "更改砖墙材质");

            ZhuanQiangTextureUrl = textureUrl;
            App.Dispatch(new EffectEvent(EffectEvent.Type.ChangeZqMat, textureUrl));
        }

        //大理石贴图
        public void SetDaLiShiTextureUrl(string textureUrl)
        {
            if (textureUrl == null || textureUrl.Length == 0)
            {
                var list = App.Data.MatData.DalishiList;
                if (list.Count > 0)
                {
                    list[0].Change(0);
                }

                return;
            }
            UndoRedoManager.Instance().Push(SetDaLiShiTextureUrl, DaLiShiTextureUrl, "更改大理石材质");
            DaLiShiTextureUrl = textureUrl;
            App.Dispatch(new EffectEvent(EffectEvent.Type.ChangeDlsMat, textureUrl));
        }

        //漆墙贴图
        public void SetQiQiangTextureUrl(string textureUrl)
        {
            if (textureUrl == null || textureUrl.Length == 0)
            {
                var list = App.Data.MatData.QiQiangList;
                if (list.Count > 0)
                {
                    list[0].Change(0);
                }

                return;
            }

            UndoRedoManager.Instance().Push(SetQiQiangTextureUrl, QiQiangTextureUrl, "更改漆墙材质");
            QiQiangTextureUrl = textureUrl;
            App.Dispatch(new EffectEvent(EffectEvent.Type.ChangeQqMat, textureUrl));
        }

        //地板贴图
        public void SetFloorTextureUrl(string textureUrl)
        {
            if (textureUrl == null || textureUrl.Length == 0)
            {
                var list = App.Data.MatData.FloorList;
                if (list.Count > 0)
                {
                    list[0].Change(0);
                }

                return;
            }
            UndoRedoManager.Instance().Push(SetFloorTextureUrl, FloorTextureUrl, "修改地板贴图");

            FloorTextureUrl = textureUrl;
            App.Dispatch(new EffectEvent(EffectEvent.Type.ChangeFloorMat, textureUrl));
        }

        //斜面贴图
        public void SetSlantTextureUrl(string textureUrl)
        {
            if (textureUrl == null || textureUrl.Length == 0)
            {
                var list = App.Data.MatData.SlantList;
                if (list.Count > 0)
                {
                    list[0].Change(0);
                }

                return;
            }
            UndoRedoManager.Instance().Push(SetSlantTextureUrl, SlantTextureUrl, "更改漆墙材质");

            SlantTextureUrl = textureUrl;
            App.Dispatch(new EffectEvent(EffectEvent.Type.ChangeSlantMat, textureUrl));
        }
        /// <summary>
        /// Serializes public fields and properties with Json.NET defaults; JsonIgnore members are
        /// skipped. CreateFromJson is the matching reader.
        /// </summary>
        public string Save()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// The 2D canvas is relinked before the 3D graph; the two parts use separate pools.
        /// </summary>
        public void Recovery()
        {
            Recovery2DData();
            Recovery3DData();
        }

        /// <summary>
        /// Linear search returning the first entry with a matching ID, or null; when IDs repeat,
        /// the first one wins.
        /// </summary>
        private T FindReference<T>(string id, List<T> pool) where T : SunHouseBaseBean
        {
            return pool.Find(itr => itr.ID == id);
        }

        /// <summary>
        /// Json.NET with default settings writes a shared endpoint once per line that uses it, so
        /// loading yields separate copies. This gathers the distinct endpoints and then points
        /// every line at the first vertex with the same ID.
        /// </summary>
        private void Recovery2DData()
        {
            var vs = new List<CanvasVertexBean>();
            CanvasBean.CanvasLineBeans.ForEach(line =>
            {
                if (!vs.Contains(line.Start))
                {
                    vs.Add(line.Start);
                }
                if (!vs.Contains(line.End))
                {
                    vs.Add(line.End);
                }
            });

            CanvasBean.CanvasLineBeans.ForEach(line =>
            {
                // Lines whose endpoints share an ID end up holding the same vertex object after
                // this step.
                line.Start = FindReference(line.Start.ID, vs);
                line.End = FindReference(line.End.ID, vs);
            });
        }

        /// <summary>
        /// Liangs are relinked first so their vertices point into the pool. Planes then adopt
        /// pooled liangs, and flumes, dimensions, text dimensions and downpipes adopt pooled
        /// vertices, liangs or planes.
        /// </summary>
        private void Recovery3DData()
        {
            RecoveryLiangList();
            RecoveryPlaneList();
            RecoveryFlumeList();
            RecoveryDimensionList();

            RecoveryTextDimensionList();
            RecoveryDownpipeList();
        }

        private void RecoveryDownpipeList()
        {
            // Each path vertex is swapped for the pooled vertex with its ID; a vertex with no
            // pooled match is added to the pool so later lookups can find it.
            for (int i = 0; i < downpipeBeans.Count; ++i)
            {
                var downpipeBean = downpipeBeans[i];
                for (int j = 0; j < downpipeBean.Path.Count; j++)
                {
                    var id = downpipeBean.Path[j].ID;
                    var bean = FindReference(id, SunHouseVertexBeans);
                    // 数据丢了，重新初始化
                    if (bean == null)
                    {
                        SunHouseVertexBeans.Add(downpipeBean.Path[j]);
                    }
                    // 重设引用
                    else
                    {
                        downpipeBean.Path[j] = bean;
                    }
                }
            }
        }

        private void RecoveryTextDimensionList()
        {
            // Each text dimension is tied to one of vertex, liang or plane, checked in that order;
            // only the first non-null one is relinked.
            for (int i = 0; i < textDimensionBeans.Count; i++)
            {
                var textDimensionBean = textDimensionBeans[i];
                if (textDimensionBean.VertexBean != null)
                {
                    var bean = FindReference(textDimensionBean.VertexBean.ID, SunHouseVertexBeans);
                    if (bean == null)
                    {
                        SunHouseVertexBeans.Add(textDimensionBean.VertexBean);
                    }
                    else
                    {
                        textDimensionBean.VertexBean = bean;
                    }
                }
                else if (textDimensionBean.LiangBean != null)
                {
                    var bean = FindReference(textDimensionBean.LiangBean.ID, SunHouseLiangBeans);
                    if (bean == null)
                    {
                        SunHouseLiangBeans.Add(textDimensionBean.LiangBean);
                    }
                    else
                    {
                        // The pooled beam is relinked, and textDimensionBean.LiangBean is
                        // replaced with it so the dimension shares the pooled instance.
                        RecoveryLiang(bean);
                        textDimensionBean.LiangBean = bean;
                    }
                }
                else if (textDimensionBean.PlaneBean != null)
                {
                    var bean = FindReference(textDimensionBean.PlaneBean.ID, SunHousePlaneBeans);
                    if (bean == null)
                    {
                        SunHousePlaneBeans.Add(textDimensionBean.PlaneBean);
                        // A plane added to the pool here also has its liangs relinked or pooled,
                        // which other lists may then reference.
                        RecoveryPlane(textDimensionBean.PlaneBean);
                    }
                    else
                    {
                        textDimensionBean.PlaneBean = bean;
                    }
                }
                else
                {
                    // A text dimension with no vertex, liang or plane ends the loop, so the text
                    // dimensions after it are not relinked.
                    break;
                }
            }
        }

        private void RecoveryDimensionList()
        {
            // Start and end are resolved independently; each one missing from the pool is added as
            // it stands.
            for (int i = 0; i < dimensionBeans.Count; i++)
            {
                var dimensionBean = dimensionBeans[i];
                var beanS = FindReference(dimensionBean.Start.ID, SunHouseVertexBeans);
                //数据丢了 重新初始化
                if (beanS == null)
                {
                    SunHouseVertexBeans.Add(dimensionBean.Start);
                }
                // 重设引用
                else
                {
                    dimensionBean.Start = beanS;
                }
                var beanE = FindReference(dimensionBean.End.ID, SunHouseVertexBeans);
                if (beanE == null)
                {
                    SunHouseVertexBeans.Add(dimensionBean.End);
                }
                else
                {
                    dimensionBean.End = beanE;
                }

            }
        }

        /// <summary>
        /// Replaces each end of the liang with the pooled vertex of the same ID, or pools the
        /// liang's own vertex when none exists, so two liangs sharing a corner end up sharing one
        /// object.
        /// </summary>
        private void RecoveryLiang(SunHouseLiangBean liang)
        {
            var beanS = FindReference(liang.Start.ID, SunHouseVertexBeans);
            if (beanS == null)
            {
                SunHouseVertexBeans.Add(liang.Start);
            }
            else
            {
                liang.Start = beanS;
            }

            var beanE = FindReference(liang.End.ID, SunHouseVertexBeans);
            if (beanE == null)
            {
                SunHouseVertexBeans.Add(liang.End);
            }
            else
            {
                liang.End = beanE;
            }
        }

        /// <summary>
        /// Same relinking as RecoveryPlaneList, for a single plane: pooled liangs replace copies by
        /// ID, and unknown liangs are pooled with their vertices relinked.
        /// </summary>
        private void RecoveryPlane(SunHousePlaneBean bean)
        {
            for (int i = 0; i < bean.SunHouseLiangBeans.Count; i++)
            {
                var b = FindReference(bean.SunHouseLiangBeans[i].ID, SunHouseLiangBeans);
                if (b == null)
                {
                    SunHouseLiangBeans.Add(bean.SunHouseLiangBeans[i]);
                    RecoveryLiang(bean.SunHouseLiangBeans[i]);
                }
                else
                {
                    bean.SunHouseLiangBeans[i] = b;
                }
            }
        }

        /// <summary>
        /// The loop reads Count on each pass; RecoveryLiang only grows the vertex pool, so this
        /// list stays the same length.
        /// </summary>
        private void RecoveryLiangList()
        {
            for (int i = 0; i < SunHouseLiangBeans.Count; i++)
            {
                var liang = SunHouseLiangBeans[i];
                RecoveryLiang(liang);
            }
        }

        /// <summary>
        /// A liang first met inside a plane is appended to SunHouseLiangBeans and relinked, so
        /// later planes that reference the same ID share it.
        /// </summary>
        private void RecoveryPlaneList()
        {

            for (int i = 0; i < SunHousePlaneBeans.Count; i++)
            {
                var plane = SunHousePlaneBeans[i];
                for (int j = 0; j < plane.SunHouseLiangBeans.Count; j++)
                {
                    var id = plane.SunHouseLiangBeans[j].ID;
                    var rLiang = plane.SunHouseLiangBeans[j];
                    var liang = FindReference(id, SunHouseLiangBeans);

                    if (liang == null)
                    {
                        SunHouseLiangBeans.Add(rLiang);
                        RecoveryLiang(rLiang);
                    }
                    else
                    {
                        plane.SunHouseLiangBeans[j] = liang;
                    }
                }
            }
        }

        /// <summary>
        /// Same relinking as the downpipe paths, applied to flume paths.
        /// </summary>
        private void RecoveryFlumeList()
        {
            for (int i = 0; i < flumeBeans.Count; i++)
            {
                var flumeBean = flumeBeans[i];
                for (int j = 0; j < flumeBean.Path.Count; j++)
                {
                    var id = flumeBean.Path[j].ID;
                    var bean = FindReference(id, SunHouseVertexBeans);
                    // 数据丢了，重新初始化
                    if (bean == null)
                    {
                        SunHouseVertexBeans.Add(flumeBean.Path[j]);
                    }
                    // 重设引用
                    else
                    {
                        flumeBean.Path[j] = bean;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the name, the plane count and each plane's liang count to the Unity log.
        /// </summary>
        public void Info()
        {
            Debug.Log("名字:" + this.Name);
            Debug.Log("面数据");
            Debug.Log("面个数" + SunHousePlaneBeans.Count);
            SunHousePlaneBeans.ForEach(plane =>
            {
                Debug.Log("含有的梁个数" + plane.SunHouseLiangBeans.Count);
            });
        }

        /// <summary>
        /// Excluded from JSON; the setter is internal, so only code in this assembly can assign it.
        /// </summary>
        [JsonIgnore] public List<string> ExportNames { get; internal set; }

        /// <summary>
        /// Deserializes and then relinks shared references. Any exception, including a
        /// NullReferenceException when the text deserializes to null, shows a tip and is rethrown,
        /// so callers still receive it.
        /// </summary>
        public static SunHouseBean CreateFromJson(string str)
        {
            SunHouseBean sunHouseBean = null;
            try
            {
                // The static flag stays raised across both deserialization and Recovery and is
                // lowered after Recovery returns.
                SunHouseBean.FixLiangDeserialize1 = true;
                sunHouseBean = JsonConvert.DeserializeObject<SunHouseBean>(str);
                sunHouseBean.Recovery();
                SunHouseBean.FixLiangDeserialize1 = false;
            }
            catch (Exception)
            {
                App.ShowTips("文件解析出错");
                throw;
            }

            return sunHouseBean;
        }

        /// <summary>
        /// Returns the first plane whose Select is true, or null when none is selected.
        /// </summary>
        public SunHousePlaneBean GetSelectPlane()
        {
            for (int i = 0; i < SunHousePlaneBeans.Count; i++)
            {
                var SuHousePlaneBean = SunHousePlaneBeans[i];
                if (SuHousePlaneBean.Select)
                {
                    return SuHousePlaneBean;
                }
            }
            return null;
        }

        public void Statistics4Cad()
        {


        }
        //单面材质
        [JsonIgnore] public SunHousePlaneBean SelectPlane;

        /// <summary>
        /// Static, so it is shared by every instance; CreateFromJson sets it around loading.
        /// </summary>
        public static bool FixLiangDeserialize1 = false;


        #region 配置文件
        //高度
        private const float DefaultHeight = 3;
        /// <summary>
        /// Serialized with the model and defaults to 3 when the JSON has no value.
        /// </summary>
        public float Height = DefaultHeight;
        #endregion


        /// <summary>
        /// Builds a QuotationServerJson with one entry per flume, one per pooled liang and one per
        /// HengLiang and ShuLiang of each plane, plus summed areas, and returns it as JSON.
        /// </summary>
        public string Statistics4Baojia()
        {
            var quotation = new QuotationServerJson();

            for (int i = 0; i < flumeBeans.Count; i++)
            {
                var flumeBean = flumeBeans[i];
                quotation.Flumes.Add(new QuotationServerJson.FlumeServerJson()
                {
                    Length = flumeBean.GetLength(),
                });
            }
            for (int i = 0; i < SunHouseLiangBeans.Count; i++)
            {
                var l = SunHouseLiangBeans[i];
                // Only an exact empty XingCaiId sends a liang to FangGuans; any other value,
                // including null, sends it to LuoMaZhus.
                if (l.XingCaiId == string.Empty)
                {
                    quotation.FangGuans.Add(new QuotationServerJson.FangGuanServerJson()
                    {
                        Length = l.GetLength(),
                    });
                }
                else
                {
                    quotation.LuoMaZhus.Add(new QuotationServerJson.LuoMaZhuServerJson()
                    {
                        Length = l.GetLength(),
                    });
                }

            }
            float limianArea = 0;
            float dingmianArea = 0;
            for (int i = 0; i < SunHousePlaneBeans.Count; i++)
            {
                var p = SunHousePlaneBeans[i];
                // Null slots in the plane list are skipped, so they add neither lengths nor area.
                if (p == null)
                {
                    continue;
                }

                (p).HengLiangBeans.ForEach(liang =>
                {
                    quotation.FangGuans.Add(new QuotationServerJson.FangGuanServerJson()
                    {
                        Length = liang.GetLength()
                    });
                });
                (p).ShuLiangBeans.ForEach(liang =>
                {
                    quotation.FangGuans.Add(new QuotationServerJson.FangGuanServerJson()
                    {
                        Length = liang.GetLength()
                    });
                });

                // The area is the plane's raw area, and the out type is not used further here.
                var area = p.GetArea(out var type);
                float subtractArea = 0;
                // The file path joins the export folder, the plane's CCModelGUID, a dot and the
                // suffix. When that file exists, its data is attached to the quotation and its
                // area-priced items are taken off this plane's area.
                string path = SunHouseHelper.CCFileExportPath + (p).CCModelGUID + "." + SunHouseHelper.CCQuaternionSuffix;
                if (File.Exists(path))
                {
                    string classJson = File.ReadAllText(path);
                    var quatation_base = JsonConvert.DeserializeObject<QuotationSystemBaseData>(classJson);
                    (quotation.QuotationSystemBaseDatas).Add(quatation_base);
                    // 使用 LINQ 筛选 Area 类型的数据
                    var data_list = quatation_base.Datas.Where(item => item.PriceType == PriceType.Area.ToString()).ToList();
                    // PriceCount strings are parsed with float.Parse under the current culture and
                    // summed. For items "1.5" and "2" the subtraction is 3.5, so a 12-unit plane
                    // contributes 8.5; unparsable text throws out of this method.
                    subtractArea = data_list.Sum(item => float.Parse(item.PriceCount));
                }


                // A plane for which both IsLiMian and IsDingMian are true is counted in both
                // totals; a plane with neither adds no area.
                if (p.IsLiMian()) limianArea += area - subtractArea;
                if (p.IsDingMian()) dingmianArea += area - subtractArea;
            }
            quotation.DingMianBoliArea = dingmianArea;
            quotation.LiMianBoliArea = limianArea;
            // The two area totals are set just before serializing, so QuotationSystemBaseDatas
            // holds one entry for each plane that had an export file.
            return JsonConvert.SerializeObject(quotation);
        }
    }
}
