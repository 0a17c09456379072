/*
 * Builds and maintains the scene objects for one sunroom plane described by SunHousePlaneBean.
 * UpdateModel drives the rebuild: it destroys the old generated mesh, loaded model and beams, then
 * asks the bean which plane kind can be built. A flat plane is extruded from its outline and an
 * external CC model is loaded from disk or downloaded. An arched plane is swept between two arc
 * beams, and CreateLiang then regenerates the inner beams for either kind. Texture methods fetch
 * images asynchronously and swap cloned materials onto the CC model or rebuild the arched mesh,
 * while Select switches between a highlight material and the normal look. The arrow-button methods
 * put one clickable world-space button on each edge of a rectangular plane and open roof or stair
 * parameter views, tracking the buttons in a shared list.
 */
using Assets.Comm.Scripts;
using Assets.House.Scripts.Net;
using Assets.Scripts.App.Core;
using Assets.Scripts.Comm;
using Assets.Scripts.Extensions;
using Dest.Math;
using FairyGUI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Has no FairyGUI component of its own, because GetUIInstance returns null; all work is done on
/// GameObjects parented under this view's transform, except the arrow buttons, which are created at
/// scene root.
/// </summary>
public class SunHousePlaneView : BaseView, IDisposable
{
    /// <summary>
    /// Geometry and settings source for every rebuild. It is also written to: CreateLiang replaces
    /// its HengLiangBeans and ShuLiangBeans lists, and changeCCModelMatial stores LiQingWaEnable.
    /// </summary>
    public SunHousePlaneBean SunHousePlaneBean;
    /// <summary>
    /// Root of the imported model, parented under this view. It stays unset until Load succeeds and
    /// is destroyed by ClearCCModel; Unity's Destroy takes effect at the end of the frame, so the
    /// reference only compares equal to null after that.
    /// </summary>
    public GameObject CCModel;
    /// <summary>
    /// Child named "Model" that receives the extruded mesh from CsgModelUtil.CreateModel.
    /// UpdateModel recreates it, and Visible and Select toggle its renderer, collider and material.
    /// </summary>
    public GameObject _innerModel;
    private Material material;
    /// <summary>
    /// Parent of every generated inner beam; CreateLiang destroys and recreates it, so beams never
    /// accumulate across rebuilds.
    /// </summary>
    private GameObject _liangRoot;
    /// <summary>
    /// World-space arrow buttons currently on screen. Both Show methods empty it first, so at most
    /// one set of edge buttons exists at a time.
    /// </summary>
    private List<GameObject> arrowBtns = new List<GameObject>();
    /// <summary>
    /// Destroys the view's GameObject together with everything parented under it, which includes
    /// the generated mesh, the CC model and the beam root.
    /// </summary>
    public void Dispose()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    protected override GComponent GetUIInstance()
    {
        // Null tells BaseView there is no UI component to create for this view.
        return null;
    }

    /// <summary>
    /// Toggles only the renderer of the generated mesh; its collider is untouched, so a hidden mesh
    /// can still be hit. _innerModel must already exist, and a missing MeshRenderer is silently
    /// tolerated.
    /// </summary>
    public void VisibleModel(bool v)
    {
        var meshRenderer = _innerModel.GetComponent<MeshRenderer>();
        if (meshRenderer != null)
        {
            meshRenderer.enabled = v;
        }
    }

    /// <summary>
    /// Disabling the MeshCollider removes the generated mesh from physics raycasts without changing
    /// how it looks.
    /// </summary>
    public void EnableColldier(bool v)
    {
        var collider = _innerModel.GetComponent<MeshCollider>();
        if (collider != null)
        {
            collider.enabled = v;
        }
    }
    /// <summary>
    /// Hides or shows the generated plane completely, both its collider and its renderer.
    /// </summary>
    public void Visible(bool v)
    {
        EnableColldier(v);
        VisibleModel(v);
    }
    /// <summary>
    /// Does nothing unless the generated mesh has a MeshFilter. On select it shows the generated
    /// mesh, hides the CC model and applies the highlight material. On deselect it restores the CC
    /// model and the default material, then re-applies any independent arched textures.
    /// </summary>
    public void Select(bool select)
    {
        var filter = _innerModel.GetComponent<MeshFilter>();
        if (filter != null)
        {
            if (select)
            {
                VisibleModel(true);
                // Only planes with a CC model path have a CC model to hide, and ActivityCCModel
                // itself ignores a missing model.
                if (SunHousePlaneBean.CCModelPath != string.Empty)
                {
                    ActivityCCModel(false);
                }
                filter.GetComponent<MeshRenderer>().material =
    Resources.Load<Material>("Material/PlaneSelect");
            }
            else
            {
                if (SunHousePlaneBean.CCModelPath != string.Empty)
                {
                   // For a coplanar plane the CC model takes over the visual role, so the
                   // generated mesh is hidden again once selection ends.
                   if(SunHousePlaneBean.IsCoplanar())
                    {
                        VisibleModel(false);
                    }
                    ActivityCCModel(true);
                }
                // Restores the plain material first; the texture calls below are asynchronous and
                // only replace it for parts flagged independent.
                filter.GetComponent<MeshRenderer>().material =
    GetMaterial();
                if (!SunHousePlaneBean.IsCoplanar())//共面不需要自己更新贴图
                {
                    // Each of these rebuilds the arched mesh through UpdateHuMian when its texture
                    // arrives, so the last one to finish decides the final material.
                    UpdateHuMianFloorTexture();
                    UpdateHuMianLiQingWaTexture();
                    UpdateHuMianWallTexture();
                }
                //取消弧顶显示
                UnShowHuRoofDirectionView();
            }
        }
    }
    /// <summary>
    /// Applies FloorTextureUrl to every renderer under the CC model whose name contains "floor" in
    /// any letter case, inactive objects and the root included. Each matching renderer starts its
    /// own load of the same URL, so a model with three floor meshes triggers three loads and three
    /// callbacks.
    /// </summary>
    public void UpdateFloorTexture()
    {
        if (SunHousePlaneBean.IsIndependentFloor() && CCModel != null)
        {
            foreach (Transform item in CCModel.GetComponentsInChildren<Transform>(true))
            {
                if (item.name.ToLower().Contains("Floor".ToLower()))
                {
                    MeshRenderer meshrender = item.GetComponent<MeshRenderer>();
                    if (meshrender == null)
                        continue;
                    // The callback runs when the texture is ready, not during this loop, and it
                    // captures the renderer found in this iteration.
                    ResouceUtil.instance.LoadTextureByUrl(
                        SunHousePlaneBean.FloorTextureUrl,
                        PathManager.MatPath(), (texture) =>
                        {
                            var floorMat =
                            Resources.Load<Material>("Materials/SunHouse/Mat_Floor");
                            // Cloning Mat_Floor gives each renderer its own material, so setting
                            // mainTexture on it does not change the shared asset or other floor
                            // meshes.
                            meshrender.material = UnityEngine.Object.Instantiate<Material>(floorMat);
                            meshrender.material.mainTexture = texture as Texture;
                            // A GUID is appended so every clone has a distinct name.
                            meshrender.material.name += System.Guid.NewGuid().ToString();
                        });
                }
            }
        }
    }

    /// <summary>
    /// Same flow as UpdateFloorTexture, but it matches names containing "xgs", reads
    /// SlantTextureUrl and clones Mat_XGS.
    /// </summary>
    public void UpdateSlantTexture()
    {
        if (SunHousePlaneBean.IsIndependentSlant() && CCModel != null)
        {
            foreach (Transform item in CCModel.GetComponentsInChildren<Transform>(true))
            {
                if (item.name.ToLower().Contains("XGS".ToLower()))
                {
                    MeshRenderer meshrender = item.GetComponent<MeshRenderer>();
                    if (meshrender == null)
                        continue;
                    ResouceUtil.instance.LoadTextureByUrl(
                          SunHousePlaneBean.SlantTextureUrl,
                          PathManager.MatPath(), (texture) =>
                          {
                              var floorMat =
                              Resources.Load<Material>("Materials/SunHouse/Mat_XGS");
                              meshrender.material = UnityEngine.Object.Instantiate<Material>(floorMat);
                              meshrender.material.mainTexture = texture as Texture;
                              meshrender.material.name += System.Guid.NewGuid().ToString();
                          });
                }
            }
        }
    }
    /// <summary>
    /// Arched counterpart of UpdateSlantTexture: there is no CC model to search, so the texture
    /// goes onto a fresh Mat_XGS clone and the whole arched mesh is rebuilt with that material.
    /// </summary>
    public void UpdateHuSlantTexture()
    {
        if (SunHousePlaneBean.IsIndependentSlant() && _innerModel != null)
        {
            ResouceUtil.instance.LoadTextureByUrl(
                SunHousePlaneBean.SlantTextureUrl,
                PathManager.MatPath(), (texture) =>
                {
                    var material = GetMaterial();
                    // A per-call clone, so the texture does not leak into the shared Mat_XGS
                    // asset.
                    material = UnityEngine.Object.Instantiate<Material>(
                        Resources.Load<Material>(
                            "Materials/SunHouse/Mat_XGS"));
                    material.mainTexture = texture as Texture;
                    UpdateHuMian(material);
                });
        }
    }

    /// <summary>
    /// Like UpdateFloorTexture for names containing "wall", except the base material depends on
    /// WallTp, for example Dalishi clones Mat_WallDLS and QiQiang clones Mat_WallQQ.
    /// </summary>
    public void UpdateWallTexture()
    {
        if (SunHousePlaneBean.IsIndependentWall() && CCModel != null)
        {
            foreach (Transform item in CCModel.GetComponentsInChildren<Transform>(true))
            {
                if (item.name.ToLower().Contains("Wall".ToLower()))
                {
                    MeshRenderer meshrender = item.GetComponent<MeshRenderer>();
                    if (meshrender == null)
                        continue;
                    ResouceUtil.instance.LoadTextureByUrl(
                           SunHousePlaneBean.WallTextureUrl,
                           PathManager.MatPath(), (texture) =>
                           {
                               switch (SunHousePlaneBean.WallTp)
                               {
                                   case SunHousePlaneBean.WallType.Dalishi:
                                       meshrender.material =
                                       UnityEngine.Object.Instantiate<Material>(
                                       Resources.Load<Material>("Materials/SunHouse/Mat_WallDLS"));
                                       meshrender.material.name += System.Guid.NewGuid().ToString();
                                       break;
                                   case SunHousePlaneBean.WallType.ZhuanQiang:
                                       meshrender.material =
                                       UnityEngine.Object.Instantiate<Material>(
                                       Resources.Load<Material>("Materials/SunHouse/Mat_Wall"));
                                       meshrender.material.name += System.Guid.NewGuid().ToString();
                                       break;
                                   case SunHousePlaneBean.WallType.QiQiang:
                                       meshrender.material =
                                       UnityEngine.Object.Instantiate<Material>(
                                       Resources.Load<Material>("Materials/SunHouse/Mat_WallQQ"));
                                       meshrender.material.name += System.Guid.NewGuid().ToString();
                                       break;
                                   // For any other wall type the renderer keeps its current
                                   // material; reading meshrender.material on the next line then
                                   // makes Unity create a per-renderer instance before the texture
                                   // is set.
                                   default:
                                       break;
                               }
                               meshrender.material.mainTexture = texture as Texture;
                           });
                }
            }
        }
    }
    /// <summary>
    /// Same per-renderer clone-and-texture flow for names containing "lqw", using
    /// LiQingWaTextureUrl and Mat_LQW.
    /// </summary>
    public void UpdateLiQingWaTexture()
    {
        if (SunHousePlaneBean.IsIndependentLqw() && CCModel != null)
        {
            foreach (Transform item in CCModel.GetComponentsInChildren<Transform>(true))
            {
                if (item.name.ToLower().Contains("LQW".ToLower()))
                {
                    MeshRenderer meshrender = item.GetComponent<MeshRenderer>();
                    if (meshrender == null)
                        continue;
                    ResouceUtil.instance.LoadTextureByUrl(
                        SunHousePlaneBean.LiQingWaTextureUrl,
                        PathManager.MatPath(), (texture) =>
                        {
                            var lqwMat =
                            Resources.Load<Material>("Materials/SunHouse/Mat_LQW");
                            meshrender.material = UnityEngine.Object.Instantiate<Material>(lqwMat);
                            meshrender.material.mainTexture = texture as Texture;
                            meshrender.material.name += System.Guid.NewGuid().ToString();
                        });
                }
            }
        }
    }
    /// <summary>
    /// 改变模型角速度比率
    /// </summary>
    /// <param name="cCModelAngelScale"></param>
    public void ChangeCCModelAngelScale(float cCModelAngelScale)
    {
        // Without a loaded CC model there are no rotation components to update.
        if(CCModel==null)
        {
            return;
        }
        // Without the includeInactive flag, components on inactive objects are skipped and keep
        // their old speed. Components attached by a later Load take their speed from
        // SunHousePlaneBean.CCModelAngelScale instead.
        foreach (ItemRotationMgr item in CCModel.GetComponentsInChildren<ItemRotationMgr>())
        {
                item.speed = cCModelAngelScale;
        }
    }
    /// <summary>
    /// 是否激活CC模型
    /// </summary>
    /// <param name="v"></param>
    public void ActivityCCModel(bool v)
    {
        // Activates or deactivates the whole imported hierarchy; does nothing when no CC model is
        // loaded.
        if (CCModel != null)
        {
            CCModel.SetActive(v);
        }
    }
    /// <summary>
    /// 更新模型
    /// </summary>
    public void UpdateModel()
    {
        //清理计算模型
        UnityEngine.Object.Destroy(_innerModel);
        // Destroy is deferred to the end of the frame, which is why _innerModel is replaced
        // straight away rather than reused.
        UnityEngine.Object.Destroy(CCModel);
        UnityEngine.Object.Destroy(_liangRoot);

        // A fresh empty child that CsgModelUtil fills with the mesh; it is created before the type
        // check so later visibility calls always have a target.
        _innerModel = new GameObject("Model");
        _innerModel.transform.parent = transform;
        
        SunHousePlaneBean.PlaneType type;
        // CanCreatePlane both reports whether the outline is buildable and reports through type
        // which kind it is.
        bool caninit = SunHousePlaneBean.CanCreatePlane(out type);
        if (!caninit)//不能创建平面
        {
            // In an unbuildable case CreateLiang still runs, but it re-checks CanCreatePlane, so
            // it only clears the old beams and empties the bean's beam lists.
            ClearCCModel();
            CreateLiang(SunHousePlaneBean.HengLiangCount,
                        SunHousePlaneBean.ShuLiangCount);
            Visible(false);
            return;
        }
        Visible(true);
        switch (type)
        {
            case SunHousePlaneBean.PlaneType.PingMian:
                UpdatePingMian();
                // The CC textures search CCModel's children, so they are applied in the load
                // callback. That callback runs at once when the model file is already on disk and
                // only after the download otherwise.
                LoadCCModel(()=> {
                    UpdateWallTexture();
                    UpdateLiQingWaTexture();
                    UpdateFloorTexture();
                    UpdateSlantTexture();
                });
                break;
            case SunHousePlaneBean.PlaneType.HuMian:
                // Builds the arched mesh with the default material first; each independent texture
                // below then rebuilds it with its own material once the image arrives.
                UpdateHuMian();
                UpdateHuMianWallTexture();
                UpdateHuMianLiQingWaTexture();
                UpdateHuMianFloorTexture();
                UpdateHuSlantTexture();
                // Arched planes keep no CC model, so any left over from an earlier flat
                // configuration is removed.
                ClearCCModel();
                break;
            default:
                break;
        }
        // Beams are regenerated after the model for both plane kinds and are built from the
        // current HengLiangCount and ShuLiangCount.
        CreateLiang(SunHousePlaneBean.HengLiangCount,
                        SunHousePlaneBean.ShuLiangCount);
    }
    /// <summary>
    /// Arched version of UpdateWallTexture. The base material follows WallTp, the texture is set on
    /// it, and the arched mesh is rebuilt with it.
    /// </summary>
    public void UpdateHuMianWallTexture()
    {
        if (SunHousePlaneBean.IsIndependentWall() && _innerModel != null)
        {
            ResouceUtil.instance.LoadTextureByUrl(
                SunHousePlaneBean.WallTextureUrl,
                PathManager.MatPath(), (texture) =>
                {
                    var material = GetMaterial();
                    switch (SunHousePlaneBean.WallTp)
                    {
                        case SunHousePlaneBean.WallType.Dalishi:
                            material =
                            UnityEngine.Object.Instantiate<Material>(
                            Resources.Load<Material>("Materials/SunHouse/Mat_WallDLS"));
                            break;
                        case SunHousePlaneBean.WallType.ZhuanQiang:
                            material =
                            UnityEngine.Object.Instantiate<Material>(
                            Resources.Load<Material>("Materials/SunHouse/Mat_Wall"));
                            break;
                        case SunHousePlaneBean.WallType.QiQiang:
                            material =
                            UnityEngine.Object.Instantiate<Material>(
                            Resources.Load<Material>("Materials/SunHouse/Mat_WallQQ"));
                            break;
                        // For any other wall type the material stays the GetMaterial result, the
                        // floor or glass asset loaded from Resources.
                        default:
                            break;
                    }
                    material.mainTexture = texture as Texture;
                    UpdateHuMian(material);
                });
        }
    }
    /// <summary>
    /// Arched version of UpdateLiQingWaTexture: a Mat_LQW clone carrying the texture is passed to
    /// UpdateHuMian.
    /// </summary>
    public void UpdateHuMianLiQingWaTexture()
    {
        if (SunHousePlaneBean.IsIndependentLqw() && _innerModel != null)
        {
            ResouceUtil.instance.LoadTextureByUrl(
                SunHousePlaneBean.LiQingWaTextureUrl,
                PathManager.MatPath(), (texture) =>
                {
                    var material = GetMaterial();
                    material = UnityEngine.Object.Instantiate<Material>(
                        Resources.Load<Material>(
                            "Materials/SunHouse/Mat_LQW"));
                    material.mainTexture = texture as Texture;
                    UpdateHuMian(material);
                });
        }
    }
    /// <summary>
    /// Arched version of UpdateFloorTexture: a Mat_Floor clone carrying the texture is passed to
    /// UpdateHuMian.
    /// </summary>
    public void UpdateHuMianFloorTexture()
    {
        if (SunHousePlaneBean.IsIndependentFloor() && _innerModel != null)
        {
            ResouceUtil.instance.LoadTextureByUrl(
                SunHousePlaneBean.FloorTextureUrl,
                PathManager.MatPath(), (texture) =>
                {
                    var material = GetMaterial();
                    material = UnityEngine.Object.Instantiate<Material>(
                        Resources.Load<Material>(
                            "Materials/SunHouse/Mat_Floor"));
                    material.mainTexture = texture as Texture;
                    UpdateHuMian(material);
                });
        }
    }
    /// <summary>
    /// Pushes the bean's LiQingWaEnable flag onto every "lqw" renderer in the CC model; this is
    /// safe to call when no model is loaded.
    /// </summary>
    public void UpdateLwq()
    {
        UpdateLQWState(CCModel,
            SunHousePlaneBean.LiQingWaEnable);
    }

    /// <summary>
    /// Walks depth-first through every child, active or not, and enables or disables only renderers
    /// whose own name contains "lqw" in any case.
    /// </summary>
    private void UpdateLQWState(GameObject gameObject,bool value)
    {
        if (gameObject == null)
        {
            return;
        }
        MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
        if (meshRenderer != null)
        {
            if (gameObject.name.ToLower().Contains("LQW".ToLower()))
            {
                meshRenderer.enabled = value;
            }
        }
        foreach (Transform item in gameObject.transform)
        {
            UpdateLQWState(item.gameObject, value);
        }


    }
    /// <summary>
    /// Sweeps an arch profile between the centres of the first two arc beams into _innerModel. When
    /// m is given it replaces the default material, which is how the arched texture methods apply
    /// their clones.
    /// </summary>
    private void UpdateHuMian(Material m=null)
    {
        List<SunHouseLiangBean> huLiangs = new List<SunHouseLiangBean>();
        var bean = SunHousePlaneBean;
        for (int i = 0; i < bean.SunHouseLiangBeans.Count; i++)
        {
            var item = bean.SunHouseLiangBeans[i];
            if (item.IsHuLiang())
            {
                huLiangs.Add(item);
            }
        }
        // With fewer than two arc beams nothing is built and the previous mesh in _innerModel is
        // left as it is. Arc beams past the second are ignored.
        if (huLiangs.Count < 2)
        {
            Debug.LogError("弧梁的个数小于2，不能创建模型");
            return;
        }
        var circle1 = huLiangs[0].GetCircle3();
        var circle2 = huLiangs[1].GetCircle3();
        var vec3 = circle2.Center - circle1.Center;
        // Sample points along the first arc become the skeleton of the arched cross-section.
        var points = huLiangs[0].GetLiangPath(true, true);
        List<Vector3> path1 = new List<Vector3>();
        List<Vector3> path2 = new List<Vector3>();
        for (int i = 0; i < points.Count; i++)
        {
            var p = points[i];
            var tempVec = p - circle1.Center;
            // Each point moves 0.01 toward and away from the arc centre, producing inner and outer
            // curves 0.02 apart; a point 1.00 from the centre yields 0.99 and 1.01.
            path1.Add(p - tempVec.normalized * 0.02f / 2);
            path2.Add(p + tempVec.normalized * 0.02f / 2);
        }
        // Reversing the inner curve before appending it makes the outline run out along the outer
        // curve and back along the inner one, forming a single closed loop without crossing.
        path1.Reverse();
        path2.AddRange(path1);
        // The loop's winding is measured as seen along the axis from the second centre to the
        // first, and it is reversed when counterclockwise, so CreateModel always receives a
        // clockwise profile.
        var cw = PolygonClockWise.CalPoly3dDirection(path2, -vec3);
        if (cw == ClockDirection.Counterclockwise)
        {
            path2.Reverse();
        }
        // The extrusion path runs straight from the first arc's centre to the second's, so the
        // arch spans the full gap between the two arc beams.
        var orginPath = new List<Vector3> {
            circle1.Center,
            circle2.Center,
        };
        var material = GetMaterial();
        if (m != null)
        {
            material = m;
        }
        CsgModelUtil.CreateModel(orginPath, path2, material, _innerModel);
    }
    /// <summary>
    /// Extrudes the bean's outline by 0.02 against its normal. With a unit normal (0,0,1) the
    /// extrusion path goes from the first outline point to a point 0.02 lower in z.
    /// </summary>
    private void UpdatePingMian()
    {
        Debug.Log("创建平面");
        var bean = SunHousePlaneBean;
        var points = bean.GetPath();
        var dir = bean.Normal().normalized * 0.02f;
        var points1 = points[0];
        var points2 = points1 - dir;
        var orginPath = new List<Vector3> {
            points1,
            points2
        };

        var material = GetMaterial();
        CsgModelUtil.CreateModel(orginPath, points, material, _innerModel);
    }

    /// <summary>
    /// Default look for generated meshes: floor planes use Material/Floor and every other plane
    /// uses the SunHouse glass material.
    /// </summary>
    private Material GetMaterial()
    {
        if (SunHousePlaneBean.IsFloor())
        {
            return Resources.Load<Material>("Material/Floor");
        }
        return Resources.Load<Material>("Materials/SunHouse/Mat_Glass");
    }
    /// <summary>
    /// The reference is not cleared here; it reads as null only after Unity finishes the
    /// destruction at the end of the frame.
    /// </summary>
    public void ClearCCModel()
    {
        UnityEngine.Object.Destroy(CCModel);//销毁原始模型
    }
    /// <summary>
    /// Replaces the current CC model with the one named by CCModelPath. Only the file name without
    /// extension is used, and every local file is built from it with a fixed suffix. An empty path
    /// leaves no CC model at all, and onLoaded is then never called.
    /// </summary>
    public void LoadCCModel(Action onLoaded = null)
    {
        ClearCCModel();
        string ccPath = SunHousePlaneBean.CCModelPath;
        string fileName = Path.GetFileNameWithoutExtension(ccPath);
        if (ccPath.Equals(string.Empty))
        {
            return;
        }
        // For a path whose name is A, the model file is CCFileExportPath + "A." +
        // CCModelFileSuffix; the animation and picture files follow the same pattern with their
        // own suffixes.
        string ccfbxPath = SunHouseHelper.CCFileExportPath +
            fileName +
            "." + SunHouseHelper.CCModelFileSuffix;

        // The command file has no suffix and lives under CCCmdExportPath.
        string ccCmdPath = SunHouseHelper.CCCmdExportPath + fileName;

        string ccAnimPath = SunHouseHelper.CCFileExportPath +
            fileName +
            "." + SunHouseHelper.CCAnimFileSuffix;

        string ccPicPath = SunHouseHelper.CCFileExportPath +
            fileName +
            "." + SunHouseHelper.CCPictureSuffix;
        // Parallel lists: each URL is added together with its local target, so index i in one
        // pairs with index i in the other when passed to DownloadAll.
        List<string> urlLists = new List<string>();
        List<string> pathLists = new List<string>();
        if (!File.Exists(ccCmdPath))
        {
            urlLists.Add(
            "http://cc-records.example/SunHouse/Records/" + fileName);

            pathLists.Add(ccCmdPath);
        }

        if (!File.Exists(ccAnimPath))
        {
            urlLists.Add("http://cc-records.example/SunHouse/Records/" +
             fileName + "." +
             SunHouseHelper.CCAnimFileSuffix);

            pathLists.Add(ccAnimPath);
        }
        if (!File.Exists(ccPicPath))
        {
            urlLists.Add("http://cc-records.example/SunHouse/Records/" +
             fileName + "." +
             SunHouseHelper.CCPictureSuffix);

            pathLists.Add(ccPicPath);
        }
        // A cached model is loaded synchronously and onLoaded runs before this method returns;
        // otherwise loading and the callback wait for the download.
        if (File.Exists(ccfbxPath))
        {
            Load(ccfbxPath);
            if (onLoaded != null)
            {
                onLoaded();
            }
        }
        else
        {
            string castUrl = "http://cc-records.example/SunHouse/Records/" +
             fileName + "." +
             SunHouseHelper.CCModelFileSuffix;
            // Load reads the animation file beside the model. If that file is still part of the
            // DownloadAll batch below when Load runs, it counts as missing and no motion
            // components are attached.
            DownloadManager.Download(castUrl, ccfbxPath,
                null,
                null,
                (name) => {
                   Load(ccfbxPath);
                    if (onLoaded != null)
                    {
                        onLoaded();
                    }
                }, null);
        }

        // Fetches only the side files that were missing, possibly none; its completion only logs,
        // and nothing waits on it.
        DownloadManager.DownloadAll(urlLists.ToArray(),
             pathLists.ToArray(), null,
        (s, __) =>
        {
            Debug.Log("下载成功CC平面数据成功");
        }, null);//不需要回调

    }
    /// <summary>
    /// Imports the model file with TriLib, assigns materials and motion components, then places the
    /// model under this view using the bean's transform values.
    /// </summary>
    private void Load(string path)
    {
        string filePath = path;
        // The animation file path is derived by swapping the model suffix for the animation suffix
        // in the full path string.
        string animPath = path.Replace(
            SunHouseHelper.CCModelFileSuffix,
            SunHouseHelper.CCAnimFileSuffix);
        string animData = LoadFile(animPath);
        FBXData fbxData = new FBXData();
        // "error" is LoadFile's marker for a missing file; fbxData then stays an empty FBXData and
        // ReplaceMaterial skips the motion components.
        if (animData != "error")
        {
            CCJsonHelper.FromJson(animData, out fbxData);
        }
        TriLib.AssetLoaderOptions options = TriLib.AssetLoaderOptions.CreateInstance();
        options.DontLoadCameras = false;
        options.DontLoadLights = false;
        options.DontLoadMaterials = false;
        // The using block disposes the loader once loading is done, whether or not loading
        // succeeded.
        using (var assetLoader = new TriLib.AssetLoader())
        {
            try
            {
                var gameOb = assetLoader.LoadFromFile(filePath, options, null);
                ReplaceMaterial(gameOb, fbxData, animData);
                gameOb.transform.parent = transform;
                // Rotation and position are set in world space after parenting, while scale is
                // local, so the parent's scale still affects the model's size.
                gameOb.transform.rotation =
                    Quaternion.Euler(SunHousePlaneBean.CCModelRotation);
                gameOb.transform.position =
                    SunHousePlaneBean.CCModelPosition;
                gameOb.transform.localScale =
                    SunHousePlaneBean.CCModelScale;
                // The imported model takes over the visual role, so the generated plane's renderer
                // is hidden while its collider stays active for picking.
                VisibleModel(false);
                CCModel = gameOb;
            }
            catch (Exception exc)
            {
                // On a failed import the error is only logged and CCModel is not reassigned.
                Debug.LogError(exc.ToString());
            }
        }
        // Runs after both outcomes; it re-applies the bean's LQW visibility to the new model, or
        // does nothing when there is none.
        UpdateLwq();

    }

    /// <summary>
    /// Recursively assigns Resources materials by name fragment and attaches motion components from
    /// the parsed animation data. These are shared assets, not clones, unlike the Update*Texture
    /// methods.
    /// </summary>
    private void ReplaceMaterial(GameObject gameObject, 
        FBXData fbxData, string jsonString)
    {
        if (gameObject==null)
        {
            return;
        }
        if (jsonString != "error")
        {
            AddMoveCompoment(gameObject, fbxData);
            AddRotateCompoment(gameObject, fbxData);
            AddMoveAndRotateCompoment(gameObject, fbxData);
        }
        // InfoLabel objects are deactivated, but the walk below still visits and restyles their
        // children.
        if (gameObject.name.ToLower().Contains("InfoLabel".ToLower()))
        {
            gameObject.SetActive(false);
        }
        var meshRender = gameObject.GetComponent<MeshRenderer>();
        if(meshRender!=null)
        {
            // Only the first matching branch applies, so the order matters: a node named
            // "WallLock" takes the lock material, and "FloorXGS" takes Mat_XGS.
            if (gameObject.name.ToLower().Contains("AnyGlass".ToLower()))
            {
                meshRender.material = Resources.Load<Material>(
                    "Materials/SunHouse/Mat_Glass");
            }
            else if (gameObject.name.ToLower().Contains("FrameBar".ToLower()))
            {
                meshRender.material = Resources.Load<Material>("Material/Liang");
                // FrameBar parts get the beam material but start hidden.
                meshRender.enabled = false;//线条模式下禁止显示其他模型
            }
            else if (gameObject.name.ToLower().Contains("MullionBar".ToLower()))
            {
                meshRender.material = Resources.Load<Material>("Material/Liang");
            }
            else if (gameObject.name.ToLower().Contains("LeafBar".ToLower()))
            {
                meshRender.material = Resources.Load<Material>("Material/Liang");
            }
            else if (gameObject.name.ToLower().Contains("LinePress".ToLower()))
            {
                meshRender.material = Resources.Load<Material>("Material/Liang");
            }
            else if (gameObject.name.ToLower().Contains("FlyScreen".ToLower()))
            {
                meshRender.material = Resources.Load<Material>(
                    "Materials/SunHouse/Mat_FlyScreen");
            }
            else if (gameObject.name.ToLower().Contains("XGS".ToLower()))
            {
                meshRender.material = Resources.Load<Material>(
                    "Materials/SunHouse/Mat_XGS");
            }
            else if (gameObject.name.ToLower().Contains("Lock".ToLower())) 
                //所有的锁头都放在这里处理
            {
                // "sashdoorlock" does not contain "sashlock", so door locks reach the second test;
                // both branches give Mat_SashLock, and any other lock gets Mat_AnyLock.
                if (gameObject.name.ToLower().Contains("SashLock".ToLower()))
                {
                    meshRender.material = Resources.Load<Material>(
                    "Materials/SunHouse/Mat_SashLock");
                }else if(gameObject.name.ToLower().Contains("SashDoorLock".ToLower()))
                {
                    meshRender.material = Resources.Load<Material>(
                    "Materials/SunHouse/Mat_SashLock");
                }
                else
                {
                    meshRender.material = Resources.Load<Material>(
                        "Materials/SunHouse/Mat_AnyLock");
                }
                
            }
            else if (gameObject.name.ToLower().Contains("Hinge".ToLower()))
            {
                meshRender.material = Resources.Load<Material>(
                    "Materials/SunHouse/Mat_AnyHinge");
            }
            else if (gameObject.name.ToLower().Contains("Wall".ToLower()))
            {
                // For any other wall type the imported material is left as it is.
                switch (SunHousePlaneBean.WallTp)
                {
                    case SunHousePlaneBean.WallType.Dalishi:
                        meshRender.material = Resources.Load<Material>(
                           "Materials/SunHouse/Mat_WallDLS");
                        break;
                    case SunHousePlaneBean.WallType.ZhuanQiang:
                        meshRender.material = Resources.Load<Material>(
                           "Materials/SunHouse/Mat_Wall");
                        break;
                    case SunHousePlaneBean.WallType.QiQiang:
                        meshRender.material = Resources.Load<Material>(
                           "Materials/SunHouse/Mat_WallQQ");
                        break;
                    default:
                        break;
                }
            }
            else if (gameObject.name.ToLower().Contains("Floor".ToLower()))
            {
                meshRender.material = Resources.Load<Material>(
                    "Materials/SunHouse/Mat_Floor");
            }
            else if (gameObject.name.ToLower().Contains("LQW".ToLower()))
            {
                meshRender.material = Resources.Load<Material>(
                    "Materials/SunHouse/Mat_LQW");

            }
            else if(gameObject.name.ToLower().Contains("HQBBar".ToLower()))
            {
                meshRender.material = Resources.Load<Material>(
                    "Material/Liang");
            }
            else if(gameObject.name.ToLower().Contains("HQBBackground".ToLower()))
            {
                meshRender.material = Resources.Load<Material>(
                    "Material/Liang");
            }
            else if(gameObject.name.ToLower().Contains("GRB".ToLower()))
            {
                meshRender.material = Resources.Load<Material>(
                    "Material/Liang");
            }
            else if(gameObject.name.ToLower().Contains("LaceBar".ToLower()))
            {
                meshRender.material = Resources.Load<Material>(
                    "Material/Liang");
            }
        }
        

        // Recursion reaches every descendant, including children of objects deactivated above.
        foreach (Transform childItem in gameObject.transform)
        {
            ReplaceMaterial(childItem.gameObject, fbxData, jsonString);
        }
    }
    /// <summary>
    /// 添加旋转组件
    /// </summary>
    /// <param name="gameObject"></param>
    /// <param name="fbxData"></param>
    private void AddRotateCompoment(GameObject gameObject, FBXData fbxData)
    {
        // Matching is by whole name in any letter case, unlike the substring tests in
        // ReplaceMaterial, and the first list entry wins. An existing ItemRotationMgr is reused
        // rather than duplicated.
        var rotateItem = fbxData.RotationList.Find(item =>
               item.ItemName.ToLower() == gameObject.name.ToLower());
        if (rotateItem != null)
        {
            var CompItem =
            gameObject.GetComponent<ItemRotationMgr>();

            if (CompItem == null)
            {
                CompItem =
                    gameObject.AddComponent<ItemRotationMgr>();
            }
            CompItem.EndRotation = rotateItem.EndRotation;
            // New rotation components take the bean's current angle scale; ChangeCCModelAngelScale
            // changes it afterwards only on active objects.
            CompItem.speed = SunHousePlaneBean.CCModelAngelScale;
            Debug.Log("开启角度比例" +
                CompItem.speed);
        }
    }
    /// <summary>
    /// 添加移动组件
    /// </summary>
    /// <param name="gameObject"></param>
    /// <param name="fbxData"></param>
    private void AddMoveCompoment(GameObject gameObject, FBXData fbxData)
    {
        // Same whole-name lookup in MoveList; the matched entry's XOffset is copied onto an
        // existing or new ItemMoveMgr.
        var moveItem = fbxData.MoveList.Find(item =>
               item.ItemName.ToLower() == gameObject.name.ToLower());
        if (moveItem != null)
        {
            var CompItem =
            gameObject.GetComponent<ItemMoveMgr>();

            if (CompItem == null)
            {
                CompItem =
                    gameObject.AddComponent<ItemMoveMgr>();
            }
            CompItem.XOffset = moveItem.XOffset;
        }
    }

    /// <summary>
    /// 添加移动和旋转组件
    /// </summary>
    /// <param name="gameObject"></param>
    /// <param name="fbxData"></param>
    private void AddMoveAndRotateCompoment(GameObject gameObject, FBXData fbxData)
    {
        // Same whole-name lookup in FoldableList, configuring the leaf counts and opening method.
        // One node can receive all three component types when it appears in several lists.
        var foldableItem = fbxData.FoldableList.Find(item =>
                item.ItemName.ToLower() == gameObject.name.ToLower());

        if (foldableItem != null)
        {
            var CompItem =
            gameObject.GetComponent<ItemMoveAndRotateMgr>();
            if (CompItem == null)
            {
                CompItem =
                    gameObject.AddComponent<ItemMoveAndRotateMgr>();
            }
            CompItem.leftCount = foldableItem.LeftLeafsCount;
            CompItem.rightCount = foldableItem.RightLeafsCount;
            CompItem.leafOpenMethod = foldableItem.LeafOpenMethod;
        }
    }
    /// <summary>
    /// 加载位置信息和移动信息的json文件
    /// </summary>
    /// <param name="fullPath"></param>
    /// <returns></returns>
    private string LoadFile(string fullPath)
    {
        // Returns the whole file as text, or the marker "error" when the file does not exist,
        // which callers compare against.
        FileInfo fileInfo = new FileInfo(fullPath);
        if (!fileInfo.Exists)
        {
            return "error";
        }
        StreamReader sr = null;
        sr = File.OpenText(fullPath);
        string jsonText = sr.ReadToEnd();
        sr.Close();
        sr.Dispose();
        return jsonText;
    }
    public void ChangeCCModelMat(Material material)
    {
        // Operates on the loaded CC model and its whole hierarchy; with no model loaded it does
        // nothing.
        changeCCModelMatial(CCModel, material);
    }

    /// <summary>
    /// Flips the visibility of each "lqw" renderer independently and stores the result in the bean.
    /// With several such renderers the bean ends up holding the state of the last one visited.
    /// </summary>
    private void changeCCModelMatial(GameObject gameObject, Material _material)
    {
        if (gameObject == null)
        {
            return;
        }
        MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
        if (meshRenderer != null)
        {
            if (gameObject.name.ToLower().Contains("LQW".ToLower()))
            {
                meshRenderer.enabled = !meshRenderer.enabled;
                SunHousePlaneBean.LiQingWaEnable = meshRenderer.enabled;
            }
        }

        foreach (Transform item in gameObject.transform)
        {
            changeCCModelMatial(item.gameObject, _material);
        }
    }
    /// <summary>
    /// Throws away the old beams and empties both beam lists on the bean before building anything.
    /// Planes that cannot be built, and flat planes that are not rectangles, therefore end with no
    /// beams and empty lists.
    /// </summary>
    public void CreateLiang(int hengLiangCount, int shuLiangCount)
    {
        UnityEngine.Object.Destroy(_liangRoot);
        _liangRoot = new GameObject("内部梁");
        _liangRoot.transform.parent = transform;
        SunHousePlaneBean.PlaneType type;
        var liangMat = Resources.Load<Material>(
                    "Material/Liang");
        SunHousePlaneBean.HengLiangBeans =new List<SunHouseLiangBean>();
        SunHousePlaneBean.ShuLiangBeans = new List<SunHouseLiangBean>();
        bool caninit = SunHousePlaneBean.CanCreatePlane(out type);
        if (caninit && type == SunHousePlaneBean.PlaneType.HuMian)
        {
            var liangs = SunHousePlaneBean.SunHouseLiangBeans;
            var hus = liangs.FindAll(itr => itr.IsHuLiang());
            // This path needs exactly two arc beams, which is stricter than UpdateHuMian's minimum
            // of two.
            if (hus.Count != 2)
            {
                return;
            }
            var otherLiangs = liangs.FindAll(itr => !itr.IsHuLiang());
            var huLiang1 = hus[0];
            var huLiang2 = hus[1];
            Vector3 center1 = huLiang1.GetCircle3().Center;
            Vector3 center2 = huLiang2.GetCircle3().Center;
            Vector3 shuFangDir = (center2 - center1).normalized;
            float factDistance = Vector3.Distance(center1, center2);
            // Shu beams are copies of the first arc moved along the axis between the centres at
            // equal spacing; a distance of 3 with two beams gives spacing 1, so the offsets are 1
            // and 2.
            float jiange = factDistance / (shuLiangCount + 1);

            for (int i = 1; i < shuLiangCount + 1; i++)
            {
                SunHouseLiangBean tempLiangBean = new SunHouseLiangBean
                {
                    Start = new SunHouse.Bean.SunHouseVertexBean(
                   huLiang1.Start.Point + shuFangDir * jiange * i),
                    End = new SunHouse.Bean.SunHouseVertexBean(
                   huLiang1.End.Point + shuFangDir * jiange * i),
                    HuTop=huLiang1.HuTop + shuFangDir * jiange * i
                };
                // Each beam's width is randomised within 98% to 102% of LiangWidth, so it changes
                // on every rebuild.
                tempLiangBean.SetWidth(AppConstant.LiangWidth *
                    UnityEngine.Random.Range(0.98f, 1.02f));
                SunHousePlaneBean.ShuLiangBeans.Add(tempLiangBean);
                var liang = CsgModelUtil.CreateModel(tempLiangBean.GetLiangPath(),
                    tempLiangBean.XingCai, tempLiangBean.GetDefaultSys(),
                        liangMat, null, false, 0);
                liang.transform.parent = _liangRoot.transform;
            }

            Vector3 liangNormal;
            float angel = huLiang1.GetAngleOfHu(out liangNormal); //0-360
            // Heng beams split the arc's angle evenly; an angle of 180 with two beams places them
            // at 60 and 120 degrees from the first arc's start point.
            float jiaodu = angel / (hengLiangCount + 1);
            for (int i = 1; i < hengLiangCount + 1; i++)
            {
               
                Vector3 originPoint = huLiang1.Start.Point - center1; //原始点
                Vector3 v3 = center1 + originPoint.V3RotateAround(liangNormal, jiaodu * i);
                // Each heng beam is a straight run parallel to the axis, the full distance from
                // the first arc to the second.
                Vector3 end = v3 + shuFangDir * factDistance;

                SunHouseLiangBean tempLiangBean = new SunHouseLiangBean
                {
                    Start = new SunHouse.Bean.SunHouseVertexBean(v3),
                    End = new SunHouse.Bean.SunHouseVertexBean(end),
                };
                tempLiangBean.SetWidth(AppConstant.LiangWidth * 
                    UnityEngine.Random.Range(0.98f,1.02f));
                SunHousePlaneBean.HengLiangBeans.Add(tempLiangBean);
                // The orientation frame passed to CreateModel is the start point, the tangent of
                // the arc, the radial direction and the beam axis, so the beam's profile follows
                // the curve.
                var rotDir = (
                     tempLiangBean.End.Point - tempLiangBean.Start.Point).normalized;

                var shuDir = (
                    tempLiangBean.Start.Point - center1).normalized;

                var vc3 = shuDir.V3RotateAround(rotDir, -90);

                var point1 = tempLiangBean.Start.Point;

                var path = new List<Vector3> {
                   point1, vc3, shuDir, rotDir
                };
                var liang = CsgModelUtil.CreateModel(tempLiangBean.GetLiangPath(),
                    tempLiangBean.XingCai, path,
                        liangMat, null, false, 0);
                liang.transform.parent = _liangRoot.transform;
            }
        }
        if (caninit && type == SunHousePlaneBean.PlaneType.PingMian)//平面
        {
            if (hengLiangCount > 0 || shuLiangCount > 0)
            {
                // Beams are only laid out for rectangles, using the four corners from
                // GetCornelVertex.
                if (SunHousePlaneBean.IsRect())
                {
                    var cornelVertex = SunHousePlaneBean.GetCornelVertex();
                    float length1 =
                        Vector3.Distance(cornelVertex[0].Point, cornelVertex[1].Point);
                    float length2 =
                        Vector3.Distance(cornelVertex[2].Point, cornelVertex[1].Point);

                    List<Vector3> tuples = new List<Vector3>();
                    // Heng beams always run parallel to the longer side and shu beams parallel to
                    // the shorter one. When both sides are equal the else branch is taken.
                    if (length1 > length2)
                    {
                        // With corner 0 to corner 1 as the long side, shu beams start on that side
                        // and run across the short side; for a length of 4 and three beams they
                        // start at 1, 2 and 3.
                        List<Vector3> tuples2 =
                            CalLiangPoints(cornelVertex[0].Point,
                            cornelVertex[1].Point,
                            cornelVertex[2].Point - cornelVertex[1].Point,
                            shuLiangCount);
                        List<Vector3> tuples3 =
                            CalLiangPoints(cornelVertex[1].Point,
                            cornelVertex[2].Point,
                            cornelVertex[0].Point - cornelVertex[1].Point,
                            hengLiangCount);

                        // Heng pairs are added first, and the loop below relies on this order to
                        // sort pairs into the two lists by index.
                        tuples.AddRange(tuples3);
                        tuples.AddRange(tuples2);
                    }
                    else
                    {
                        List<Vector3> tuples2 =
                            CalLiangPoints(cornelVertex[0].Point,
                            cornelVertex[1].Point,
                            cornelVertex[2].Point - cornelVertex[1].Point,
                            hengLiangCount);
                        List<Vector3> tuples3 =
                            CalLiangPoints(cornelVertex[2].Point,
                            cornelVertex[1].Point,
                            cornelVertex[0].Point - cornelVertex[1].Point,
                            shuLiangCount);
                        tuples.AddRange(tuples2);
                        tuples.AddRange(tuples3);
                    }
                    // Each consecutive pair of points is one beam's start and end; the first
                    // hengLiangCount pairs are heng beams.
                    for (int i = 0; i < tuples.Count /2; i++)
                    {
                        Vector3 start = tuples[i *2];
                        Vector3 end = tuples[i * 2 + 1];
                        SunHouseLiangBean tempLiangBean = new SunHouseLiangBean
                        {
                            Start = new SunHouse.Bean.SunHouseVertexBean(start),
                            End = new SunHouse.Bean.SunHouseVertexBean(end),
                        };
                        if (i < hengLiangCount)
                        {
                            SunHousePlaneBean.HengLiangBeans.Add(tempLiangBean);
                        }
                        else
                        {
                            SunHousePlaneBean.ShuLiangBeans.Add(tempLiangBean);
                        }
                        tempLiangBean.SetWidth(AppConstant.LiangWidth *
                    UnityEngine.Random.Range(0.98f, 1.02f));
                        var rotDir = (
                        tempLiangBean.End.Point - tempLiangBean.Start.Point).normalized;

                        var planeNormal = SunHousePlaneBean.Normal().normalized;

                        // The profile's second axis lies in the plane, perpendicular to the beam,
                        // and the plane normal is its up direction.
                        var shuDir = planeNormal.V3RotateAround(rotDir, -90);

                        var point1 = tempLiangBean.Start.Point;
                        
                        var path = new List<Vector3> {
                   point1, shuDir, planeNormal, rotDir
                };
                        var liang = CsgModelUtil.CreateModel(tempLiangBean.GetLiangPath(),
                            tempLiangBean.XingCai, path,
                                liangMat, null, false, 0);
                        liang.transform.parent = _liangRoot.transform;
                    }
                  

                }
            }
        }
    }

    /// <summary>
    /// Divides start to end into count + 1 equal parts and returns 2 × count points alternating
    /// between a division point and that point plus dir. A count of zero or less returns an empty
    /// list.
    /// </summary>
    private List<Vector3> CalLiangPoints(Vector3 start,
        Vector3 end, Vector3 dir, int count)
    {
        int frament = count + 1;
        float jiange = Vector3.Distance(start, end) / frament;

        List<Vector3> _ve3List = new List<Vector3>();
        for (int i = 0; i < count; i++)
        {
            Vector3 originPoint = start + (end - start).normalized * jiange * (i + 1);
            _ve3List.Add(originPoint);
            _ve3List.Add(originPoint + dir);
        }
        return _ve3List;
    }

    /// <summary>
    /// Removes whatever arrow buttons are showing, roof or stair, because both kinds share
    /// arrowBtns.
    /// </summary>
    public void UnShowHuRoofDirectionView()
    {
        if (arrowBtns.Count > 0)
        {
            for (int i = 0; i < arrowBtns.Count; i++)
            {
                UnityEngine.Object.Destroy(arrowBtns[i]);
            }
            arrowBtns.Clear();
        }
    }

    /// <summary>
    /// Same as UnShowHuRoofDirectionView; both clear the shared arrowBtns list.
    /// </summary>
    public void UnShowStairDirectionView()
    {
        if (arrowBtns.Count > 0)
        {
            for (int i = 0; i < arrowBtns.Count; i++)
            {
                UnityEngine.Object.Destroy(arrowBtns[i]);
            }
            arrowBtns.Clear();
        }
    }

    /// <summary>
    /// Shows one button per rectangle edge. Clicking one passes paramIndex and that edge's index to
    /// SetRoofParam and removes all the buttons.
    /// </summary>
    public void ShowHuRoofDirectionView(int paramIndex)
    {
        for (int i = 0; i < arrowBtns.Count; i++)
        {
            UnityEngine.Object.Destroy(arrowBtns[i]);
        }
        arrowBtns.Clear();
        //判断是不是矩形
        if (!SunHousePlaneBean.IsRect())
        {
            App.ShowMsg("这个面不是矩形，不支持生成弧顶，请选择其他样式的顶！");
            return;
        }
        //显示其他箭头，并赋予功能
        //箭头放在面外围，平行面的法向
        var corners = SunHousePlaneBean.GetCornelVertex(); //四个边角点
        for (int i = 0; i < corners.Count; i++)
        {
            // Edge i runs from corner i to the next corner, wrapping so that the last corner pairs
            // with corner 0.
            Vector3 b = corners[(i + 1 + corners.Count) % corners.Count].Point;
            Vector3[] edge = new Vector3[] { corners[i].Point, b };
            Matrix4x4 m = SetArrowBtnTransformByPlane(edge, SunHousePlaneBean);

            GameObject arrowgo = new GameObject("ArrowButton");
            // Layer 12 and the camera named "3DCamera" determine which camera draws these
            // world-space panels and can receive their clicks.
            arrowgo.layer = 12;
            arrowgo.transform.position = Vector3.zero;
            arrowgo.transform.rotation = Quaternion.identity;
            arrowBtns.Add(arrowgo);
            FairyGUI.UIPanel panel = arrowgo.AddComponent<FairyGUI.UIPanel>();
            panel.packageName = "Design";
            panel.componentName = "ArrowButton";
            panel.container.renderMode = RenderMode.WorldSpace;
            panel.container.renderCamera = GameObject.Find("3DCamera").GetComponent("Camera") as Camera;
            panel.container.fairyBatching = true;
            panel.CreateUI();

            // Mapping the origin through m yields m's translation, which places the button at the
            // edge midpoint.
            arrowgo.transform.position = m.MultiplyPoint(arrowgo.transform.position);
            arrowgo.transform.localScale = Vector3.one * 0.01f;
            arrowgo.transform.rotation = m.rotation;

            // A per-iteration copy is needed because a for-loop variable is shared by every
            // closure, and without it each button would report the final index.
            int directionIndex = i;
            panel.ui.onClick.Add(() =>
            {
                SetRoofParam(paramIndex, directionIndex, corners);
                for (int j = 0; j < arrowBtns.Count; j++)
                {
                    UnityEngine.Object.Destroy(arrowBtns[j]);
                }
                arrowBtns.Clear();
            });
        }
    }

    /// <summary>
    /// Same edge-button layout as the roof version, but a click opens the stair parameter view for
    /// that edge with an initial length text of "2000".
    /// </summary>
    public void ShowStairDirectionView()
    {
        var plane = SunHousePlaneBean;
        for (int i = 0; i < arrowBtns.Count; i++)
        {
            UnityEngine.Object.Destroy(arrowBtns[i]);
        }
        arrowBtns.Clear();
        //判断是不是矩形
        if (!plane.IsRect())
        {
            App.ShowMsg("这个面不是矩形，不支持生成弧顶，请选择其他样式的顶！");
            return;
        }
        //显示其他箭头，并赋予功能
        //箭头放在面外围，平行面的法向
        var corners = plane.GetCornelVertex(); //四个边角点
        for (int i = 0; i < corners.Count; i++)
        {
            Vector3 b = corners[(i + 1 + corners.Count) % corners.Count].Point;
            Vector3[] edge = new Vector3[] { corners[i].Point, b };
            Matrix4x4 m = SetArrowBtnTransformByPlane(edge, plane);

            GameObject arrowgo = new GameObject("ArrowButton");
            arrowgo.layer = 12;
            arrowgo.transform.position = Vector3.zero;
            arrowgo.transform.rotation = Quaternion.identity;
            arrowBtns.Add(arrowgo);
            FairyGUI.UIPanel panel = arrowgo.AddComponent<FairyGUI.UIPanel>();
            panel.packageName = "Design";
            panel.componentName = "ArrowButton";
            panel.container.renderMode = RenderMode.WorldSpace;
            panel.container.renderCamera = GameObject.Find("3DCamera").GetComponent("Camera") as Camera;
            panel.container.fairyBatching = true;
            panel.CreateUI();

            arrowgo.transform.position = m.MultiplyPoint(arrowgo.transform.position);
            arrowgo.transform.localScale = Vector3.one * 0.01f;
            arrowgo.transform.rotation = m.rotation;

            int directionIndex = i;
            panel.ui.onClick.Add(() =>
            {
                for (int j = 0; j < arrowBtns.Count; j++)
                {
                    UnityEngine.Object.Destroy(arrowBtns[j]);
                }
                arrowBtns.Clear();
                var view1 = UIManager<CreateStairsParView>.ShowView();
                view1.UpdateStairDir(directionIndex);
                view1.View._length._input.text = "2000";
                view1.UpdateView(SunHousePlaneBean);
                view1.StairTypeControl(true);
            });
        }
    }
    /// <summary>
    /// The frame's forward axis points from the plane centre out through the edge midpoint, and its
    /// up axis is the plane normal flipped so its y component is positive. A normal with y exactly
    /// 0 is negated.
    /// </summary>
    public Matrix4x4 SetArrowBtnTransformByPlane(Vector3[] edge, SunHousePlaneBean plane)
    {
        var middle = (edge[0] + edge[1]) / 2;
        var planeCenter = plane.GetCenterPoint();
        var z = (middle - planeCenter).normalized;//forword
        var nor = plane.Normal(); //up
        var y = nor.y > 0 ? nor : -nor;
        var x = Vector3.Cross(y, z);
        //位置就是边的中点
        List<Vector3> mNormalList = new List<Vector3>()
                { z,x,y};
        // The button sits 0.005 off the surface along the unflipped normal, so it stays slightly
        // off the plane.
        return TransferMatrixUtils.GetTransferMatrixFromDefault(mNormalList, middle + nor * 0.005f);
    }
    /// <summary>
    /// paramIndex 0, 2 and 3 select the Hu, RenZhi and Po roof views; any other value, including 1,
    /// does nothing.
    /// </summary>
    public void SetRoofParam(int paramIndex, int directionIndex, List<SunHouse.Bean.SunHouseVertexBean> corners)
    {
        switch (paramIndex)
        {
            case 0:
                SetHuParam(directionIndex, corners);
                break;
            case 2:
                SetRenZhiParam(directionIndex, corners);
                break;
            case 3:
                SetPoParam(directionIndex, corners);
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Hands the plane, the chosen edge and the corner list to the Hu roof section of the roof
    /// parameter view.
    /// </summary>
    public void SetHuParam(int directionIndex, List<SunHouse.Bean.SunHouseVertexBean> corners)
    {
        var view = UIManager<CreateRoofParamView>.ShowView();
        view.HuRoofParam.PlaneBean = SunHousePlaneBean;
        view.HuRoofParam.DirectionIndex = directionIndex;
        view.HuRoofParam.CorVertices = corners;
        view.ShowHuRoofParam();
    }
    public void SetRenZhiParam(int directionIndex, List<SunHouse.Bean.SunHouseVertexBean> corners)
    {
        var view = UIManager<CreateRoofParamView>.ShowView();
        var _allVertexs = SunHousePlaneBean.GetAllVertex();
        // The default top length is the edge length times 1000, rounded up: 3.2004 becomes 3201.
        // Edges 0 and 2 use the first length and edges 1 and 3 the second, which matches a
        // rectangle's equal opposite sides.
        string defaultLen1 = Mathf.CeilToInt(Vector3.Distance(
            _allVertexs[0].Point, _allVertexs[1].Point) * 1000).ToString();
        string defaultLen2 = Mathf.CeilToInt(Vector3.Distance(
            _allVertexs[1].Point, _allVertexs[2].Point) * 1000).ToString();
        switch (directionIndex)
        {
            case 0:
                view.view._renziRoofTopLength._input.text = defaultLen1;
                break;
            case 1:
                view.view._renziRoofTopLength._input.text = defaultLen2;
                break;
            case 2:
                view.view._renziRoofTopLength._input.text = defaultLen1;
                break;
            case 3:
                view.view._renziRoofTopLength._input.text = defaultLen2;
                break;
            default:
                break;
        }
        view.RenZhiRoofParam.PlaneBean = SunHousePlaneBean;
        view.RenZhiRoofParam.DirectionIndex = directionIndex;
        view.RenZhiRoofParam.CorVertices = corners;
        view.ShowRenzhiRoofParam();
    }
    /// <summary>
    /// Hands the plane, the chosen edge and the corner list to the Po roof section of the roof
    /// parameter view.
    /// </summary>
    public void SetPoParam(int directionIndex, List<SunHouse.Bean.SunHouseVertexBean> corners)
    {
        var view = UIManager<CreateRoofParamView>.ShowView();
        view.PoRoofParam.PlaneBean = SunHousePlaneBean;
        view.PoRoofParam.DirectionIndex = directionIndex;
        view.PoRoofParam.CorVertices = corners;
        view.ShowPoRoofParam();
    }

    /// <summary>
    /// Rebuilds the arched mesh with the default GetMaterial result, replacing any texture material
    /// applied earlier.
    /// </summary>
    public void CleadHuMianModel()
    {
        UpdateHuMian();
    }
}
