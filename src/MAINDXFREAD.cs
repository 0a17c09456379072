/*
 * Switches a scene of frames, bars and glass between its normal meshes and a profile view. The
 * first ChangeProfile call walks VirtualCCHelper.ReleationMap and hides each frame's bar, glass
 * and label objects. In their place it puts copies of AnalyticGame_G, whose DFXFileAnalytic
 * component loads a frame, mullion or leaf profile file stretched to each bar's length. It also
 * adds box-shaped glass meshes and, when ParaConfig.LoadWall is set, wall boxes around the frames.
 * Each created GameObject goes into ProfileGameObject, or sits under a wall group kept in
 * WallObjectList, so the next ChangeProfile call can route through CloseProfile, destroy them and
 * turn the originals back on. The shared field flodName picks the folder that LoadDxFFile,
 * FileExist and every Create* method prefix to a profile file name, so it has to be set before
 * they run.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MAINDXFREAD : MonoBehaviour
{
    /// <summary>
    /// Carries the extra length to add at each end of a profile and the scale for the instantiated
    /// profile object. The Get*Addlength helpers fill it from a frame's join types and a bar's
    /// position. CreateFrameDXF, CreateLeafDXF and the mullion builders add both lengths into the
    /// profile height and copy _objectScale into localScale.
    /// </summary>
    public struct AddLengthStruct
    {
        /// <summary>
        /// Added to the profile height. In CreateFrameDXF it also moves non-top bars up by half its
        /// value, so the extra length shows at the top end only.
        /// </summary>
        public float _topAddLength;
        /// <summary>
        /// Added to the profile height. In CreateFrameDXF it moves non-top bars down by half its
        /// value, so the extra length shows at the bottom end only.
        /// </summary>
        public float _bottomAddLength;
        /// <summary>
        /// The helpers set this to one of the objectScale fields whenever they add length, so a
        /// lengthened profile is made slightly shallower in z than an unlengthened one (scale one).
        /// </summary>
        public Vector3 _objectScale;
        /// <summary>
        /// A struct constructor has to assign every field. Vector3.one is used here so that any
        /// caller that never touches _objectScale gets an unscaled object rather than a zero scale
        /// that would flatten it.
        /// </summary>
        public AddLengthStruct(float topLength, float bottomLength)
        {
            _topAddLength = topLength;
            _bottomAddLength = bottomLength;
            _objectScale = Vector3.one;
        }
    }

    
    //工程动画文件
    public GameObject AnalyticGame_G;   
    //文件夹地址
    private string foldUrl = "http://dxf-storage.example/CAD/Group/";
    //GlassDXF预制体
    private UnityEngine.Object _glassDxfPrefab;
    /// <summary>
    /// Each profile and glass GameObject built in profile mode is added here so CloseProfile can
    /// destroy it. Some of these objects are parented under bar objects and some under this
    /// component's transform, so this list is the single place that reaches all of them.
    /// </summary>
    private List<GameObject> ProfileGameObject = new List<GameObject>();
    /// <summary>
    /// The three profile file names are set in Awake. Each is appended to flodName, both for the
    /// download URL and local path in LoadDxFFile/FileExist and for the path handed to
    /// DFXFileAnalytic.LoadProfile.
    /// </summary>
    private string frameProfile;
    private string mullionProfile;
    private string leafProfile;
    /// <summary>
    /// Folder segment with a trailing slash, shared state for the whole class. InitDefault cycles
    /// it through three folders and InitDXF sets it again before a frame is built. Whatever it
    /// holds when a Create* method runs is the folder whose profile that method loads.
    /// </summary>
    private string flodName;
    //目标
    public GameObject Target;
    //字体
    private Text labelText;
    /// <summary>
    /// InitDXF sets this to true and LoadDxFFile clears it when a download returns nothing.
    /// InitDXF's return value is this field, and ChangeProfile uses it to skip a frame whose files
    /// could not be fetched.
    /// </summary>
    private bool DxfLoaded = false;
    /// <summary>
    /// ChangeProfile flips this at its very end, so it is true while profile objects exist.
    /// CloseProfile does nothing unless it is true.
    /// </summary>
    private bool InDXfMode = false;
    /// <summary>
    /// Holds the "WallGroup" parent objects made by CreateWall, CreateTRWall and CreateCAWall.
    /// Destroying a group in CloseProfile also removes its child wall boxes.
    /// </summary>
    private List<GameObject> WallObjectList = new List<GameObject>();

    /// <summary>
    /// These z scales shrink a lengthened profile's depth by 0.5%, 1% or 1.5%. Profiles that meet
    /// at a joint then end up with slightly different depths, and their faces do not sit exactly on
    /// each other.
    /// </summary>
    private Vector3 objectScale1 = new Vector3(1f, 1f, 0.995f);
    private Vector3 objectScale2 = new Vector3(1f, 1f, 0.99f);
    private Vector3 objectScale3 = new Vector3(1f, 1f, 0.985f);
    /// <summary>
    /// Used for every arc profile. It shrinks depth by 2%, and CreateCCBaseFrameCABar and the
    /// ArcBar mullion overload also shift the arc by (0.98 − 1) × 0.01 = −0.0002 in local z.
    /// </summary>
    private Vector3 objectScaleArc = new Vector3(1f, 1f, 0.98f);


    // Use this for initialization
    void Awake()
    {
        // The file names have to be assigned before InitDefault. LoadDxFFile builds both the local
        // path and the URL from them, and with null names every check would point at the folder
        // itself.
        frameProfile = "frame.dxf";
        mullionProfile = "mullion.dxf";
        leafProfile = "leaf.dxf";

        // Checks, and downloads if needed, all three profile files for each of the three folders
        // at startup. When it returns, flodName is left on the last folder.
        InitDefault();

        // Loaded once and instantiated by CreateGlass and both CreateCCBaseGlass overloads. These
        // cast the Instantiate result to GameObject and then read its MeshFilter.
        _glassDxfPrefab = Resources.Load("Prefab/GlassDXF", typeof(GameObject));

        // Target must have a Text in itself or its children. ChangeProfile colours this label red
        // and CloseProfile sets it back to black, and both would throw if it were null.
        labelText = Target.GetComponentInChildren<Text>();
    }

    /// <summary>
    /// Each block sets flodName first and only then calls LoadDxFFile. LoadDxFFile reads flodName
    /// for both the existence check and the download, so changing the order would file a profile
    /// under the wrong folder.
    /// </summary>
    private void InitDefault()
    {
        // The folder string carries its trailing slash so that flodName + file name forms a path
        // without an extra separator.
        flodName = "666666/";
        LoadDxFFile(frameProfile);
        LoadDxFFile(mullionProfile);
        LoadDxFFile(leafProfile);

        flodName = "2098/";
        LoadDxFFile(frameProfile);
        LoadDxFFile(mullionProfile);
        LoadDxFFile(leafProfile);

        flodName = "2100/";
        LoadDxFFile(frameProfile);
        LoadDxFFile(mullionProfile);
        LoadDxFFile(leafProfile);
    }

    /// <summary>
    /// Points flodName at the first folder and then ensures its three profile files are present.
    /// DxfLoaded is set to true first, so the returned value is false only if a download in this
    /// call failed. A frame can still be built from files that were already on disk even though the
    /// server is unreachable.
    /// </summary>
    private bool InitDXF(int _productId)
    {
        flodName = "666666/";
        // Has to come before the loads, because LoadDxFFile can only clear the flag and never set
        // it.
        DxfLoaded = true;
        LoadDxFFile(frameProfile);
        LoadDxFFile(mullionProfile);
        LoadDxFFile(leafProfile);
        // Example: frame and mullion files exist locally and the leaf download returns an empty
        // string, so DxfLoaded ends false and ChangeProfile skips this frame.
        return DxfLoaded;
    }

    //下载文件
    private void LoadDxFFile(string _value)
    {
        // A download is attempted only when FileExist reports the file missing under the current
        // flodName. A file that already exists is used as it is, and it is not checked for size or
        // content.
        if (!FileExist(_value))
        {
            Debug.Log("File is not exits, ready to downloading");
            // The URL is the fixed base folder, then flodName, then the file name. It mirrors the
            // local layout FileExist looks in, so one folder segment addresses both places.
            var _url = foldUrl + flodName + _value;
            // FileHandler.DownloadFile gets the folder and file name separately, so the saved file
            // can land where FileExist will look next time. The result is treated only as empty or
            // not.
            var _downloadInstance = FileHandler.DownloadFile(_url, flodName, _value);
            // A non-empty result counts as success. Null or empty clears DxfLoaded, and that makes
            // the surrounding InitDXF call report failure.
            if (!string.IsNullOrEmpty(_downloadInstance))
            {
                //下载成功
                Debug.Log("downloading success, filename:" + _value);
            }
            else
            {
                //下载失败
                Debug.Log("downloading fail");
                // Once it is set to false it stays false until the next InitDXF call resets it, so
                // one failed file out of three is enough to skip a frame.
                DxfLoaded = false;
            }
        }
    }

    /// <summary>
    /// Returns whether the profile file is on local storage. The default path is
    /// VirtualCCHelper.JsonFolderPath + "DXF/" + folder + name. On Windows editor and player builds
    /// the path is replaced by one next to the project's data folder. Other platforms, and Android
    /// explicitly, use the JsonFolderPath form.
    /// </summary>
    private bool FileExist(string fileName)
    {
        // Computed before the platform checks, so platforms not named below still get a usable
        // path.
        var DoorDataFolderPath = VirtualCCHelper.JsonFolderPath + "DXF/" + flodName + fileName;
        if (Application.platform == RuntimePlatform.Android)
        {
            DoorDataFolderPath = VirtualCCHelper.JsonFolderPath + "DXF/" + flodName + fileName;
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // Unity's dataPath uses forward slashes. Cutting at the last '/' drops its final
            // folder, so "/Game/App_Data" becomes "/Game" and the file is looked for at
            // "/Game/LocalDB/DXF/<folder>/frame.dxf".
            string dataPath = Application.dataPath;
            dataPath = dataPath.Substring(0, dataPath.LastIndexOf("/"));
            DoorDataFolderPath = dataPath + "/LocalDB/DXF/" + flodName + fileName;//存到PC上
        }
        // FileInfo.Exists returns false rather than throwing when the file is missing, and also
        // when the path names a directory.
        System.IO.FileInfo file = new System.IO.FileInfo(DoorDataFolderPath);
        return file.Exists;
    }

    /// <summary>
    /// Toggles the profile view. If it is already on, it delegates to CloseProfile. Otherwise it
    /// builds profiles for every frame type it recognises. InDXfMode is flipped after either
    /// branch, so the close path relies on CloseProfile still seeing true.
    /// </summary>
    public void ChangeProfile()
    {
        // CloseProfile checks InDXfMode itself. This call must stay before the flip at the end of
        // the method, or closing would do nothing.
        if (InDXfMode)
        {
            CloseProfile();
        }
        else
        {
            // Only drops references. After a CloseProfile the list is already empty, and the
            // objects it held are destroyed there, not here.
            ProfileGameObject.Clear();

            // Red marks profile mode on the Target label. CloseProfile switches it back to black.
            labelText.color = new Color(1f, 0f, 0f, 1f);

            // Starting sentinels for the frame x-extremes. The first matching frame replaces at
            // least one of them. A single frame at x = 2 sets both to 2, so it is treated as both
            // leftmost and rightmost and gets both side walls.
            float minWallPtX = 1000f;
            float maxWallPtX = -1000f;
            //求最大x值
            foreach (var item in VirtualCCHelper.ReleationMap)
            {
                // Only these six type names count toward the extremes. FrameA and JoinBar entries
                // neither move them nor get walls.
                if (item.Value.TypeName == "Frame" || item.Value.TypeName == "FrameBEW" || item.Value.TypeName == "FrameTR" || item.Value.TypeName == "FrameSA" || item.Value.TypeName == "FrameCA" || item.Value.TypeName == "FrameCAS")
                {
                    if (item.Value.P1M.x < minWallPtX)
                    {
                        minWallPtX = item.Value.P1M.x;
                    }
                    if (item.Value.P1M.x > maxWallPtX)
                    {
                        maxWallPtX = item.Value.P1M.x;
                    }
                }
            }

            // A second pass over the same map. Each type name has its own branch that casts, hides
            // the original meshes, builds profiles and glass, and optionally builds walls. A
            // failed cast leaves that entry untouched.
            foreach (var item in VirtualCCHelper.ReleationMap)
            {
                // Plain rectangular frame. The four side bars, the mullions, the leaves and the
                // glass are all rebuilt from the current DxfParameter.
                if (item.Value.TypeName == "Frame")
                {
                    // The cast gives null if the entry's object is not a Frame, and then the whole
                    // branch is skipped.
                    var frm = item.Value as Frame;
                    if (frm != null)
                    {

                        DXFPara dxfPara = frm.DxfParameter;

                        // Re-runs the file check for every frame before it is built. `continue`
                        // moves to the next map entry, so a frame whose download failed keeps its
                        // normal meshes and gets no profiles.
                        if (!InitDXF(frm.ProductID))
                        {
                            continue;
                        }
                        //预留关闭隐藏的方法
                        UpdateAllLine(frm.AttachObject.gameObject, false);

                        //隐藏
                        frm.FrameBarList.ForEach(x => SetMesh(x, false));
                        // The original bar meshes and colliders are switched off rather than
                        // destroyed, which lets CloseProfile restore them with SetMesh(x, true).
                        frm.VBarList.ForEach(x => SetMesh(x, false));
                        frm.HBarList.ForEach(x => SetMesh(x, false));
                        // Leaf and glass entries need type-specific handling, because their
                        // visible parts may be on a child leaf frame. SetCCBaseMeshRender handles
                        // those cases.
                        frm.CCBaseList.ForEach(x => SetCCBaseMeshRender(x, false));
                        // Dimension labels are deactivated as whole GameObjects, so their children
                        // disappear too. CloseProfile reactivates them.
                        frm.HBarInfoList.ForEach(x => SetGameObjectCCBase(x, false));
                        frm.VBarInfoList.ForEach(x => SetGameObjectCCBase(x, false));
                        SetGameObjectCCBase(frm.hDownInfoLabel, false);
                        SetGameObjectCCBase(frm.vRightInfoLabel, false);
                        // SetGameObjectCCBase returns on a null CCBase or a null AttachObject, so
                        // frames without a brick wall pass through.
                        SetGameObjectCCBase(frm.brickWall, false);

                        // All four sides load the same frame profile, rotated about z in quarter
                        // turns: left 0°, bottom 90°, right 180°, top 270°. Each side's end
                        // allowance comes from the frame's join type and that bar's own position.
                        CreateFrameDXF(frm.leftBar, 0, GetFrameAddlength(frm.FrameBarJoinType, frm.leftBar._barPosition, dxfPara), dxfPara);
                        CreateFrameDXF(frm.rightBar, 180, GetFrameAddlength(frm.FrameBarJoinType, frm.rightBar._barPosition, dxfPara), dxfPara);
                        CreateFrameDXF(frm.topBar, 270, GetFrameAddlength(frm.FrameBarJoinType, frm.topBar._barPosition, dxfPara), dxfPara);
                        CreateFrameDXF(frm.bottomBar, 90, GetFrameAddlength(frm.FrameBarJoinType, frm.bottomBar._barPosition, dxfPara), dxfPara);
                        // Vertical mullions keep rotation 0 and horizontal ones get 90. These
                        // objects are parented to this component's transform, not to the bar, and
                        // take their position from ProfileCenterPtM3.
                        frm.VBarList.ForEach(x => CreateMullionDXF(x, frm));
                        frm.HBarList.ForEach(x => CreateMullionDXF(x, frm, 90));
                        // Only GlassLeaf and GlassSash entries produce leaf profiles in
                        // CreateCCBaseDXF. The loop below then adds a glass mesh for plain Glass
                        // entries.
                        frm.CCBaseList.ForEach(x => CreateCCBaseDXF(x, dxfPara));
                        // Type names are compared as strings before the `as Glass` cast.
                        // CreateGlass reads the glass's AttachObject, so an entry named "Glass"
                        // must really be a Glass.
                        frm.CCBaseList.ForEach(x =>
                        {
                            if (x.TypeName == "Glass")
                            {
                                CreateGlass(dxfPara, x as Glass);
                            }
                        });

                        //创建墙面
                        if (VirtualCCHelper.ParaConfig.LoadWall)
                        {
                            // Corner order is bottom-left, top-left, top-right, bottom-right at z
                            // = 0, and CreateWall relies on this order and on exactly four points.
                            // Example: P1M (1, 0.5), width 2, height 1.5 gives (1,0.5), (1,2),
                            // (3,2), (3,0.5).
                            var _ptList = new List<Vector3>();
                            _ptList.Add(new Vector3(frm.P1M.x, frm.P1M.y, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x, frm.P1M.y + frm.HeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM, frm.P1M.y + frm.HeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM, frm.P1M.y, 0f));

                            // Side walls go only on the outermost frames. With frames at x = 0 and
                            // x = 2, the first gets a left wall and the second a right wall. The
                            // right test also compares the frame's left-corner x, against the
                            // largest left-corner x found above.
                            bool _bLeft = Mathf.Abs(frm.P1M.x - minWallPtX) <= VirtualCCHelper.FloatEpsilon;
                            bool _bRight = Mathf.Abs(frm.P1M.x - maxWallPtX) <= VirtualCCHelper.FloatEpsilon;
                            // The frame's bottom y is passed as wallHeight. The down, side and top
                            // walls are built from the corner points and the fixed heights inside
                            // CreateWall.
                            CreateWall(_ptList, frm.P1M.y, _bLeft, _bRight);
                        }
                    }
                }
                // Frame with different left and right heights. The top profile follows the slope,
                // and two extra labels (hUp, vLeft) are hidden. Allowances come from
                // GetFrameBEWAddlength, which also looks at QuaDrangleBarJoinType.
                if (item.Value.TypeName == "FrameBEW")
                {
                    var frm = item.Value as FrameBEW;
                    if (frm != null)
                    {
                        DXFPara dxfPara = frm.DxfParameter;

                        if (!InitDXF(frm.ProductID))
                        {
                            continue;
                        }
                        //预留关闭隐藏的方法
                        UpdateAllLine(frm.AttachObject.gameObject, false);

                        //隐藏
                        frm.FrameBarList.ForEach(x => SetMesh(x, false));
                        frm.VBarList.ForEach(x => SetMesh(x, false));
                        frm.HBarList.ForEach(x => SetMesh(x, false));
                        frm.CCBaseList.ForEach(x => SetCCBaseMeshRender(x, false));
                        frm.HBarInfoList.ForEach(x => SetGameObjectCCBase(x, false));
                        frm.VBarInfoList.ForEach(x => SetGameObjectCCBase(x, false));
                        SetGameObjectCCBase(frm.hDownInfoLabel, false);
                        SetGameObjectCCBase(frm.vRightInfoLabel, false);
                        // Only this frame type has upper and left dimension labels. CloseProfile's
                        // FrameBEW branch turns both back on.
                        SetGameObjectCCBase(frm.hUpInfoLabel, false);
                        SetGameObjectCCBase(frm.vLeftInfoLabel, false);
                        SetGameObjectCCBase(frm.brickWall, false);

                        CreateFrameDXF(frm.leftBar, 0, GetFrameBEWAddlength(frm.FrameBarJoinType, frm.QuaDrangleBarJoinType, frm.leftBar._barPosition, dxfPara), dxfPara);
                        CreateFrameDXF(frm.rightBar, 180, GetFrameBEWAddlength(frm.FrameBarJoinType, frm.QuaDrangleBarJoinType, frm.rightBar._barPosition, dxfPara), dxfPara);
                        // Adding _topslope to 270° tilts the top profile to match the sloped top
                        // bar. A slope of 0 gives the same 270° as a plain Frame.
                        CreateFrameDXF(frm.topBar, 270 + frm.topBar._topslope, GetFrameBEWAddlength(frm.FrameBarJoinType, frm.QuaDrangleBarJoinType, frm.topBar._barPosition, dxfPara), dxfPara);
                        CreateFrameDXF(frm.bottomBar, 90, GetFrameBEWAddlength(frm.FrameBarJoinType, frm.QuaDrangleBarJoinType, frm.bottomBar._barPosition, dxfPara), dxfPara);
                        frm.VBarList.ForEach(x => CreateMullionDXF(x, frm));
                        frm.HBarList.ForEach(x => CreateMullionDXF(x, frm, 90));
                        frm.CCBaseList.ForEach(x => CreateCCBaseDXF(x, dxfPara));
                        frm.CCBaseList.ForEach(x =>
                        {
                            if (x.TypeName == "Glass")
                            {
                                CreateGlass(dxfPara, x as Glass);
                            }
                        });

                        //创建墙面
                        if (VirtualCCHelper.ParaConfig.LoadWall)
                        {
                            // The two top corners use LeftHeightM and RightHeightM. CreateWall
                            // builds its top wall from ptList[1].y and ptList[2].y, so the wall's
                            // lower edge follows the slope.
                            var _ptList = new List<Vector3>();
                            _ptList.Add(new Vector3(frm.P1M.x, frm.P1M.y, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x, frm.P1M.y + frm.LeftHeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM, frm.P1M.y + frm.RightHeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM, frm.P1M.y, 0f));

                            bool _bLeft = Mathf.Abs(frm.P1M.x - minWallPtX) <= VirtualCCHelper.FloatEpsilon;
                            bool _bRight = Mathf.Abs(frm.P1M.x - maxWallPtX) <= VirtualCCHelper.FloatEpsilon;
                            CreateWall(_ptList, frm.P1M.y, _bLeft, _bRight);
                        }
                    }
                }
                // Frame with a gabled top. The top bar is split into left and right profiles by
                // CreateCCBaseFrameTRBar, and the other three sides use GetFrameTRAddlength.
                if (item.Value.TypeName == "FrameTR")
                {
                    var frm = item.Value as FrameTR;
                    if (frm != null)
                    {
                        DXFPara dxfPara = frm.DxfParameter;

                        if (!InitDXF(frm.ProductID))
                        {
                            continue;
                        }
                        //预留关闭隐藏的方法
                        UpdateAllLine(frm.AttachObject.gameObject, false);

                        //隐藏
                        frm.FrameBarList.ForEach(x => SetMesh(x, false));
                        frm.VBarList.ForEach(x => SetMesh(x, false));
                        frm.HBarList.ForEach(x => SetMesh(x, false));
                        frm.CCBaseList.ForEach(x => SetCCBaseMeshRender(x, false));
                        frm.HBarInfoList.ForEach(x => SetGameObjectCCBase(x, false));
                        frm.VBarInfoList.ForEach(x => SetGameObjectCCBase(x, false));
                        // The gable height label exists on this type and on FrameCA, and
                        // CloseProfile restores it separately for those two types.
                        SetGameObjectCCBase(frm.vTopHeightInfoLabel, false);
                        SetGameObjectCCBase(frm.hDownInfoLabel, false);
                        SetGameObjectCCBase(frm.vRightInfoLabel, false);
                        SetGameObjectCCBase(frm.brickWall, false);

                        // Left and right use the same table as the bottom. The table's result
                        // differs per bar only through _barPosition.
                        CreateFrameDXF(frm.leftBar, 0, GetFrameTRAddlength(frm.FrameBarJoinType, frm.QuaDrangleBarJoinType, frm.leftBar._barPosition, dxfPara), dxfPara);
                        CreateFrameDXF(frm.rightBar, 180, GetFrameTRAddlength(frm.FrameBarJoinType, frm.QuaDrangleBarJoinType, frm.rightBar._barPosition, dxfPara), dxfPara);
                        // The allowance passed here is worked out from the top bar's position.
                        CreateCCBaseFrameTRBar((FoldingBar)frm.topBar, 270, GetFrameTRAddlength(frm.FrameBarJoinType, frm.QuaDrangleBarJoinType, frm.topBar._barPosition, dxfPara), dxfPara);
                        CreateFrameDXF(frm.bottomBar, 90, GetFrameTRAddlength(frm.FrameBarJoinType, frm.QuaDrangleBarJoinType, frm.bottomBar._barPosition, dxfPara), dxfPara);
                        //创建其他物理
                        frm.VBarList.ForEach(x => CreateMullionDXF(x, frm));
                        frm.HBarList.ForEach(x => CreateMullionDXF(x, frm, 90));
                        frm.CCBaseList.ForEach(x => CreateCCBaseDXF(x, dxfPara));
                        frm.CCBaseList.ForEach(x =>
                        {
                            if (x.TypeName == "Glass")
                            {
                                CreateGlass(dxfPara, x as Glass);
                            }
                        });

                        //创建墙面
                        if (VirtualCCHelper.ParaConfig.LoadWall)
                        {
                            // Five points: bottom-left, top-left, apex at mid-width raised by
                            // TriagnelHeightM, top-right, bottom-right. CreateTRWall returns
                            // without building anything unless it gets exactly five.
                            var _ptList = new List<Vector3>();
                            _ptList.Add(new Vector3(frm.P1M.x, frm.P1M.y, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x, frm.P1M.y + frm.HeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM * 0.5f, frm.P1M.y + frm.HeightM + frm.TriagnelHeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM, frm.P1M.y + frm.HeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM, frm.P1M.y, 0f));

                            bool _bLeft = Mathf.Abs(frm.P1M.x - minWallPtX) <= VirtualCCHelper.FloatEpsilon;
                            bool _bRight = Mathf.Abs(frm.P1M.x - maxWallPtX) <= VirtualCCHelper.FloatEpsilon;
                            // Uses the gable variant, which builds two sloped top walls meeting at
                            // ptList[2].
                            CreateTRWall(_ptList, frm.P1M.y, _bLeft, _bRight);
                        }
                    }
                }
                // Frame with an arched top. The arc uses its own profile path with the fixed arc
                // scale, so GetFrameCAAddlength is applied only to the straight sides.
                if (item.Value.TypeName == "FrameCA")
                {
                    var frm = item.Value as FrameCA;
                    if (frm != null)
                    {
                        DXFPara dxfPara = frm.DxfParameter;

                        if (!InitDXF(frm.ProductID))
                        {
                            continue;
                        }
                        //预留关闭隐藏的方法
                        UpdateAllLine(frm.AttachObject.gameObject, false);

                        //隐藏
                        frm.FrameBarList.ForEach(x => SetMesh(x, false));
                        frm.VBarList.ForEach(x => SetMesh(x, false));
                        frm.HBarList.ForEach(x => SetMesh(x, false));
                        frm.CCBaseList.ForEach(x => SetCCBaseMeshRender(x, false));
                        frm.HBarInfoList.ForEach(x => SetGameObjectCCBase(x, false));
                        frm.VBarInfoList.ForEach(x => SetGameObjectCCBase(x, false));
                        SetGameObjectCCBase(frm.vTopHeightInfoLabel, false);
                        SetGameObjectCCBase(frm.hDownInfoLabel, false);
                        SetGameObjectCCBase(frm.vRightInfoLabel, false);
                        SetGameObjectCCBase(frm.brickWall, false);

                        CreateFrameDXF(frm.leftBar, 0, GetFrameCAAddlength(frm.FrameBarJoinType, frm.leftBar._barPosition, dxfPara), dxfPara);
                        CreateFrameDXF(frm.rightBar, 180, GetFrameCAAddlength(frm.FrameBarJoinType, frm.rightBar._barPosition, dxfPara), dxfPara);
                        // A direct cast, so an entry whose topBar is not an ArcBar throws
                        // InvalidCastException here rather than being skipped.
                        CreateCCBaseFrameCABar((ArcBar)frm.topBar, 270, dxfPara);
                        CreateFrameDXF(frm.bottomBar, 90, GetFrameCAAddlength(frm.FrameBarJoinType, frm.bottomBar._barPosition, dxfPara), dxfPara);
                        //创建其他物理
                        frm.VBarList.ForEach(x => CreateMullionDXF(x, frm));
                        frm.HBarList.ForEach(x => CreateMullionDXF(x, frm, 90));
                        frm.CCBaseList.ForEach(x => CreateCCBaseDXF(x, dxfPara));
                        frm.CCBaseList.ForEach(x =>
                        {
                            if (x.TypeName == "Glass")
                            {
                                CreateGlass(dxfPara, x as Glass);
                            }
                        });

                        //创建墙面
                        if (VirtualCCHelper.ParaConfig.LoadWall)
                        {
                            var _ptList = new List<Vector3>();
                            _ptList.Add(new Vector3(frm.P1M.x, frm.P1M.y, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x, frm.P1M.y + frm.HeightM, 0f));
                            // The middle point sits at the arch's peak. GetArcGameObject fits a
                            // circle through points 1, 2 and 3 to shape the top wall.
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM * 0.5f, frm.P1M.y + frm.HeightM + frm.ArcHeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM, frm.P1M.y + frm.HeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM, frm.P1M.y, 0f));

                            bool _bLeft = Mathf.Abs(frm.P1M.x - minWallPtX) <= VirtualCCHelper.FloatEpsilon;
                            bool _bRight = Mathf.Abs(frm.P1M.x - maxWallPtX) <= VirtualCCHelper.FloatEpsilon;
                            CreateCAWall(_ptList, frm.P1M.y, _bLeft, _bRight);
                        }
                    }
                }
                // Frame with a straight top bar plus a separate arched bar above it. Both are
                // profiled, and the arch's own vertical bars and glass panes are hidden and
                // rebuilt as well.
                if (item.Value.TypeName == "FrameSA")
                {
                    var frm = item.Value as FrameSA;
                    if (frm != null)
                    {
                        DXFPara dxfPara = frm.DxfParameter;

                        if (!InitDXF(frm.ProductID))
                        {
                            continue;
                        }
                        //预留关闭隐藏的方法
                        UpdateAllLine(frm.AttachObject.gameObject, false);

                        //隐藏
                        frm.FrameBarList.ForEach(x => SetMesh(x, false));
                        frm.VBarList.ForEach(x => SetMesh(x, false));
                        frm.HBarList.ForEach(x => SetMesh(x, false));
                        frm.CCBaseList.ForEach(x => SetCCBaseMeshRender(x, false));
                        // The arch's bars, glass and arched bar are outside FrameBarList, VBarList
                        // and HBarList, so they need their own hide calls.
                        frm.ArcVBarList.ForEach(x => SetMesh(x, false));
                        frm.ArcGlassList.ForEach(x => SetMesh(x, false));
                        SetMesh(frm.ArcBar, false);

                        frm.HBarInfoList.ForEach(x => SetGameObjectCCBase(x, false));
                        frm.VBarInfoList.ForEach(x => SetGameObjectCCBase(x, false));
                        SetGameObjectCCBase(frm.hDownInfoLabel, false);
                        SetGameObjectCCBase(frm.vRightInfoLabel, false);
                        SetGameObjectCCBase(frm.brickWall, false);
                        frm.ArcVBarInfoList.ForEach(x => SetGameObjectCCBase(x, false));

                        // The straight sides and bottom use the arched-frame table, while the
                        // straight top bar below uses the rectangular-frame table.
                        CreateFrameDXF(frm.leftBar, 0, GetFrameCAAddlength(frm.FrameBarJoinType, frm.leftBar._barPosition, dxfPara), dxfPara);
                        CreateFrameDXF(frm.rightBar, 180, GetFrameCAAddlength(frm.FrameBarJoinType, frm.rightBar._barPosition, dxfPara), dxfPara);
                        // The arc profile goes on frm.ArcBar, not on topBar. topBar gets a normal
                        // straight profile on the next line.
                        CreateCCBaseFrameCABar(frm.ArcBar, 270, dxfPara);
                        CreateFrameDXF(frm.topBar, 270, GetFrameAddlength(frm.FrameBarJoinType, frm.topBar._barPosition, dxfPara), dxfPara);
                        CreateFrameDXF(frm.bottomBar, 90, GetFrameCAAddlength(frm.FrameBarJoinType, frm.bottomBar._barPosition, dxfPara), dxfPara);
                        //创建其他物理
                        frm.ArcVBarList.ForEach(x => CreateMullionDXF(x, frm));
                        frm.VBarList.ForEach(x => CreateMullionDXF(x, frm));
                        frm.HBarList.ForEach(x => CreateMullionDXF(x, frm, 90));
                        frm.CCBaseList.ForEach(x => CreateCCBaseDXF(x, dxfPara));
                        // Only GlassLeaf and GlassSash entries produce anything in
                        // CreateCCBaseDXF, so other arch glass items pass through without
                        // profiles.
                        frm.ArcGlassList.ForEach(x => CreateCCBaseDXF(x, dxfPara));
                        frm.CCBaseList.ForEach(x =>
                        {
                            if (x.TypeName == "Glass")
                            {
                                CreateGlass(dxfPara, x as Glass);
                            }
                        });

                        // Every arch glass item goes straight to CreateGlass, with no type-name
                        // filter as in the loop above.
                        frm.ArcGlassList.ForEach(x =>
                        {
                            CreateGlass(dxfPara, x);
                        });

                        //创建墙面
                        if (VirtualCCHelper.ParaConfig.LoadWall)
                        {
                            var _ptList = new List<Vector3>();
                            _ptList.Add(new Vector3(frm.P1M.x, frm.P1M.y, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x, frm.P1M.y + frm.HeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM * 0.5f, frm.P1M.y + frm.HeightM + frm.ArcHeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM, frm.P1M.y + frm.HeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM, frm.P1M.y, 0f));

                            bool _bLeft = Mathf.Abs(frm.P1M.x - minWallPtX) <= VirtualCCHelper.FloatEpsilon;
                            bool _bRight = Mathf.Abs(frm.P1M.x - maxWallPtX) <= VirtualCCHelper.FloatEpsilon;
                            CreateCAWall(_ptList, frm.P1M.y, _bLeft, _bRight);
                        }
                    }
                }
                // Arched frame with an inner frame and left and right sub-areas. Every bar, leaf
                // and glass list of those parts is hidden here and then rebuilt below.
                if (item.Value.TypeName == "FrameCAS")
                {
                    var frm = item.Value as FrameCAS;
                    if (frm != null)
                    {
                        DXFPara dxfPara = frm.DxfParameter;

                        if (!InitDXF(frm.ProductID))
                        {
                            continue;
                        }
                        //预留关闭隐藏的方法
                        UpdateAllLine(frm.AttachObject.gameObject, false);

                        //隐藏
                        frm.InFrameFixedBarList.ForEach(x => SetMesh(x, false));
                        // InFrameVariableBarList appears twice in this hide sequence. Switching
                        // renderers off twice leaves the same state.
                        frm.InFrameVariableBarList.ForEach(x => SetMesh(x, false));
                        frm.InFrameVariableGlassList.ForEach(x => SetMesh(x, false));
                        frm.FrameBarList.ForEach(x => SetMesh(x, false));
                        frm.InFrameVariableBarList.ForEach(x => SetMesh(x, false));
                        frm.VBarList.ForEach(x => SetMesh(x, false));
                        frm.HBarList.ForEach(x => SetMesh(x, false));
                        frm.CCBaseList.ForEach(x => SetCCBaseMeshRender(x, false));
                        // The left and right sub-area lists are separate from VBarList, HBarList
                        // and CCBaseList, so each needs its own hide and build calls.
                        frm.VBarListCASLeft.ForEach(x => SetMesh(x, false));
                        frm.HBarListCASLeft.ForEach(x => SetMesh(x, false));
                        frm.CCBaseListCASLeft.ForEach(x => SetCCBaseMeshRender(x, false));
                        frm.VBarListCASRight.ForEach(x => SetMesh(x, false));
                        frm.HBarListCASRight.ForEach(x => SetMesh(x, false));
                        frm.CCBaseListCASRight.ForEach(x => SetCCBaseMeshRender(x, false));
                        frm.HBarInfoList.ForEach(x => SetGameObjectCCBase(x, false));
                        frm.VBarInfoList.ForEach(x => SetGameObjectCCBase(x, false));
                        SetGameObjectCCBase(frm.hDownInfoLabel, false);
                        SetGameObjectCCBase(frm.vRightInfoLabel, false);
                        SetGameObjectCCBase(frm.brickWall, false);

                        // The outer straight sides use the arched-frame table. The arched top
                        // below uses the arc profile with no allowance.
                        CreateFrameDXF(frm.leftBar, 0, GetFrameCAAddlength(frm.FrameBarJoinType, frm.leftBar._barPosition, dxfPara), dxfPara);
                        CreateFrameDXF(frm.rightBar, 180, GetFrameCAAddlength(frm.FrameBarJoinType, frm.rightBar._barPosition, dxfPara), dxfPara);
                        CreateCCBaseFrameCABar((ArcBar)frm.topBar, 270, dxfPara);
                        CreateFrameDXF(frm.bottomBar, 90, GetFrameCAAddlength(frm.FrameBarJoinType, frm.bottomBar._barPosition, dxfPara), dxfPara);
                        //创建其他物理
                        CreateMullionDXF(frm.ArcInBar, 270, dxfPara);
                        // (2, 1) asks GetFrameCASMullionAddlength for AddMullionLengthM at the top
                        // and AddMullionFrameLengthM at the bottom, with z scale 0.995. The inner
                        // bars use this overload, which positions at CenterPtM3.
                        CreateMullionDXF(frm.InLeftBar, 0, GetFrameCASMullionAddlength(2, 1, dxfPara), frm);
                        CreateMullionDXF(frm.InRightBar, 180, GetFrameCASMullionAddlength(2, 1, dxfPara), frm);
                        // The inner top bars add their own slope to 270°, the same way the sloped
                        // top in FrameBEW does.
                        CreateMullionDXF(frm.InLeftTopBar, 270 + frm.InLeftTopBar._topslope, GetFrameCASMullionAddlength(2, 1, dxfPara), frm);
                        CreateMullionDXF(frm.InRightTopBar, 270 + frm.InRightTopBar._topslope, GetFrameCASMullionAddlength(2, 1, dxfPara), frm);
                        // Variable inner bars are parented to their own bar objects and rotated by
                        // _topslope + 90 inside CreateMullionDXFFrameCAS. The zRot pattern used
                        // for the other mullions does not apply to them.
                        frm.InFrameVariableBarList.ForEach(x => CreateMullionDXFFrameCAS(x, frm, GetFrameCASMullionAddlength(2, 1, dxfPara)));
                        frm.VBarList.ForEach(x => CreateMullionDXF(x, frm));
                        frm.HBarList.ForEach(x => CreateMullionDXF(x, frm, 90));
                        // Sub-area bars use the same vertical 0° and horizontal 90° rotations as
                        // the main mullions, with scale looked up in the frame's HVBarList.
                        frm.VBarListCASLeft.ForEach(x => CreateMullionDXF(x, frm));
                        frm.HBarListCASLeft.ForEach(x => CreateMullionDXF(x, frm, 90));
                        frm.VBarListCASRight.ForEach(x => CreateMullionDXF(x, frm));
                        frm.HBarListCASRight.ForEach(x => CreateMullionDXF(x, frm, 90));
                        frm.CCBaseList.ForEach(x => CreateCCBaseDXF(x, dxfPara));
                        frm.CCBaseListCASLeft.ForEach(x => CreateCCBaseDXF(x, dxfPara));
                        frm.CCBaseListCASRight.ForEach(x => CreateCCBaseDXF(x, dxfPara));
                        // Variable inner glass goes to CreateGlass without a type check. Glass
                        // entries of the three CCBase lists are filtered by name below.
                        frm.InFrameVariableGlassList.ForEach(x => CreateGlass(dxfPara, x));
                        frm.CCBaseList.ForEach(x =>
                        {
                            if (x.TypeName == "Glass")
                            {
                                CreateGlass(dxfPara, x as Glass);
                            }
                        });
                        // Same glass filter as for CCBaseList, repeated for the left and right
                        // sub-areas.
                        frm.CCBaseListCASLeft.ForEach(x =>
                        {
                            if (x.TypeName == "Glass")
                            {
                                CreateGlass(dxfPara, x as Glass);
                            }
                        });
                        frm.CCBaseListCASRight.ForEach(x =>
                        {
                            if (x.TypeName == "Glass")
                            {
                                CreateGlass(dxfPara, x as Glass);
                            }
                        });

                        //创建墙面
                        if (VirtualCCHelper.ParaConfig.LoadWall)
                        {
                            var _ptList = new List<Vector3>();
                            _ptList.Add(new Vector3(frm.P1M.x, frm.P1M.y, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x, frm.P1M.y + frm.HeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM * 0.5f, frm.P1M.y + frm.HeightM + frm.ArcHeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM, frm.P1M.y + frm.HeightM, 0f));
                            _ptList.Add(new Vector3(frm.P1M.x + frm.WidthM, frm.P1M.y, 0f));

                            bool _bLeft = Mathf.Abs(frm.P1M.x - minWallPtX) <= VirtualCCHelper.FloatEpsilon;
                            bool _bRight = Mathf.Abs(frm.P1M.x - maxWallPtX) <= VirtualCCHelper.FloatEpsilon;
                            CreateCAWall(_ptList, frm.P1M.y, _bLeft, _bRight);
                        }
                    }
                }
                // Arch-only frame with no straight side bars. The outer arc and the bottom bar are
                // profiled, the inner bars depend on their position type, and no wall is built
                // because this type name is missing from the wall code.
                if (item.Value.TypeName == "FrameA")
                {
                    var frm = item.Value as FrameA;
                    if (frm != null)
                    {
                        DXFPara dxfPara = frm.DxfParameter;

                        if (!InitDXF(frm.ProductID))
                        {
                            continue;
                        }
                        //预留关闭隐藏的方法
                        UpdateAllLine(frm.AttachObject.gameObject, false);

                        //隐藏
                        SetMesh(frm.ArcBarIn, false);
                        // These are single objects rather than lists, so they go through the
                        // CCBase overload of SetMesh one by one.
                        SetMesh(frm.ArcBarOut, false);
                        SetMesh(frm.BottomBar, false);
                        SetMesh(frm.ArcGlass, false);
                        frm.InFrameVariableBarList.ForEach(x => SetMesh(x, false));
                        SetGameObjectCCBase(frm.hUpInfoLabel, false);
                        SetGameObjectCCBase(frm.vRightInfoLabel, false);

                        // The outer arc gets the frame arc profile with the fixed arc scale and
                        // shift.
                        CreateCCBaseFrameCABar(frm.ArcBarOut, 270, dxfPara);
                        // A zero allowance leaves the bottom profile at ProfileLengthLeft with
                        // scale one. In CreateFrameDXF the bottom position then shifts by half of
                        // (ProfileLengthLeft − bar length).
                        CreateFrameDXF(frm.BottomBar, 90, new AddLengthStruct(0, 0), dxfPara);

                        // Rotation depends on position type: AnyVertical 0°, AnyHorizental 90°,
                        // Any computed from the bar's vertices. A bar with any other position gets
                        // no profile.
                        frm.InFrameVariableBarList.ForEach(x =>
                        {
                            if (x._barPosition == BarPosition.AnyVertical)
                            {
                                CreateMullionDXFFrameA(x, dxfPara);
                            }
                            else if (x._barPosition == BarPosition.AnyHorizental)
                            {
                                CreateMullionDXFFrameA(x, dxfPara, 90);
                            }
                            else if (x._barPosition == BarPosition.Any)
                            {
                                // The bar's direction is taken from vertex 0 to vertex 2, with z
                                // dropped by the Vector2 cast.
                                var _vector = (Vector2)(x.AnyVertices[2] - x.AnyVertices[0]);
                                var _up = new Vector2(1f, 0f);
                                // The rotation is the angle between the +x axis and that
                                // direction, plus 90°, computed by the helper's own angle
                                // convention.
                                var _angle = VirtualCCHelper.AngleBetween(_up, _vector) + 90f;
                                CreateMullionDXFFrameA(x, dxfPara, _angle);
                            }
                        });

                        // The frame's single arc glass gets one glass mesh, and GetMeshFilter
                        // picks the shape from its vertex count.
                        CreateGlass(dxfPara, frm.ArcGlass);
                    }
                }
                // Join bars get a mullion profile from their parent frame's DxfParameter. InitDXF
                // is not called here, so the file comes from whatever folder flodName was last set
                // to.
                if (item.Value.TypeName == "JoinBar")
                {
                    var x = item.Value as JoinBar;
                    // Join bars without a ParentFrame are left as they are, because there would be
                    // no DxfParameter to size them.
                    if (x != null && x.ParentFrame != null)
                    {
                        var frm = x.ParentFrame;
                        DXFPara dxfPara = frm.DxfParameter;

                        //隐藏
                        SetMesh(x, false);
                        // Vertical join bars keep 0°, and all others are rotated −90°, so the
                        // profile turns the opposite way from the +90° used for horizontal
                        // mullions.
                        if (x.IsVertical())
                        {
                            CreateJoinBarDXF(x, dxfPara);
                        }
                        else
                        {
                            CreateJoinBarDXF(x, dxfPara, -90);
                        }
                    }
                }
            }
        }
        // Runs after both branches. After a build it marks profile mode as on. After the
        // CloseProfile branch it turns the mode off, since CloseProfile left it true while
        // working.
        InDXfMode = !InDXfMode;
    }

    /// <summary>
    /// Undoes a build: it destroys every tracked profile, glass and wall object and then re-enables
    /// the original meshes, colliders, labels and label lines for each frame type. It does nothing
    /// unless profile mode is on.
    /// </summary>
    public void CloseProfile()
    {
        // This guard lets CloseProfile be called from outside without knowing the current mode.
        // Called twice, the second call is a no-op once ChangeProfile has flipped the flag.
        if (InDXfMode)
        {
            // Restores the black label colour that ChangeProfile replaced with red.
            labelText.color = new Color(0f, 0f, 0f, 1f);
            // Unity's Destroy removes objects at the end of the frame and does not take them out
            // of the list, hence the Clear calls below.
            for (int i = ProfileGameObject.Count - 1; i >= 0; i--)
            {
                Destroy(ProfileGameObject[i]);
            }
            for (int i = WallObjectList.Count - 1; i >= 0; i--)
            {
                Destroy(WallObjectList[i]);
            }
            // Emptied so that a later build starts with no stale references to destroyed objects.
            ProfileGameObject.Clear();
            WallObjectList.Clear();

            // Restores each frame type separately, because each type hid a different set of bars,
            // leaves and labels.
            foreach (var item in VirtualCCHelper.ReleationMap)
            {
                // One branch covers three type names through an `as Frame` cast. If an entry's
                // object is not a Frame, the cast gives null and only the type-specific label
                // steps below run for it.
                if (item.Value.TypeName == "Frame" || item.Value.TypeName == "FrameTR" || item.Value.TypeName == "FrameCA")
                {
                    // The same restore sequence applies to any Frame-derived object reached
                    // through this branch.
                    var frm = item.Value as Frame;
                    if (frm != null)
                    {

                        UpdateAllLine(frm.AttachObject.gameObject, false);
                        //显示
                        frm.FrameBarList.ForEach(x => SetMesh(x, true));
                        frm.VBarList.ForEach(x => SetMesh(x, true));
                        frm.HBarList.ForEach(x => SetMesh(x, true));
                        frm.CCBaseList.ForEach(x => SetCCBaseMeshRender(x, true));
                        frm.HBarInfoList.ForEach(x => SetGameObjectCCBase(x, true));
                        frm.VBarInfoList.ForEach(x => SetGameObjectCCBase(x, true));
                        SetGameObjectCCBase(frm.hDownInfoLabel, true);
                        SetGameObjectCCBase(frm.vRightInfoLabel, true);

                        // UpdateAllLine above switched off every LineRenderer under the frame.
                        // Only the lines under these labels are turned back on, through
                        // SetInfoLineCCBase.
                        frm.HBarInfoList.ForEach(x => SetInfoLineCCBase(x, true));
                        frm.VBarInfoList.ForEach(x => SetInfoLineCCBase(x, true));
                        SetInfoLineCCBase(frm.hDownInfoLabel, true);
                        SetInfoLineCCBase(frm.vRightInfoLabel, true);
                        SetGameObjectCCBase(frm.brickWall, true);

                    }

                    // These nested checks restore the gable or arch height label, which exists
                    // only on these two types.
                    if (item.Value.TypeName == "FrameCA")
                    {
                        var fRrmCA = item.Value as FrameCA;
                        if (fRrmCA != null)
                        {
                            SetGameObjectCCBase(fRrmCA.vTopHeightInfoLabel, true);
                            SetInfoLineCCBase(fRrmCA.vTopHeightInfoLabel, true);
                        }
                    }

                    if (item.Value.TypeName == "FrameTR")
                    {
                        var fRrmCA = item.Value as FrameTR;
                        if (fRrmCA != null)
                        {
                            SetGameObjectCCBase(fRrmCA.vTopHeightInfoLabel, true);
                            SetInfoLineCCBase(fRrmCA.vTopHeightInfoLabel, true);
                        }
                    }
                }
                // Sloped-top frame: all four label sets and their lines are restored, matching the
                // extra labels hidden during the build.
                if (item.Value.TypeName == "FrameBEW")
                {
                    var frm = item.Value as FrameBEW;
                    if (frm != null)
                    {
                        //预留关闭隐藏的方法
                        UpdateAllLine(frm.AttachObject.gameObject, false);
                        //显示
                        frm.FrameBarList.ForEach(x => SetMesh(x, true));
                        frm.VBarList.ForEach(x => SetMesh(x, true));
                        frm.HBarList.ForEach(x => SetMesh(x, true));
                        frm.CCBaseList.ForEach(x => SetCCBaseMeshRender(x, true));
                        frm.HBarInfoList.ForEach(x => SetGameObjectCCBase(x, true));
                        frm.VBarInfoList.ForEach(x => SetGameObjectCCBase(x, true));
                        SetGameObjectCCBase(frm.hDownInfoLabel, true);
                        SetGameObjectCCBase(frm.vRightInfoLabel, true);
                        SetGameObjectCCBase(frm.hUpInfoLabel, true);
                        SetGameObjectCCBase(frm.vLeftInfoLabel, true);

                        // Label lines are enabled after the labels are reactivated.
                        // GetComponentInChildren skips inactive objects, so enabling them first
                        // would miss them.
                        frm.HBarInfoList.ForEach(x => SetInfoLineCCBase(x, true));
                        frm.VBarInfoList.ForEach(x => SetInfoLineCCBase(x, true));
                        SetInfoLineCCBase(frm.hDownInfoLabel, true);
                        SetInfoLineCCBase(frm.vRightInfoLabel, true);
                        SetInfoLineCCBase(frm.hUpInfoLabel, true);
                        SetInfoLineCCBase(frm.vLeftInfoLabel, true);
                        SetGameObjectCCBase(frm.brickWall, true);
                    }
                }
                // Restores the arch parts (bars, glass, arched bar and its labels) along with the
                // standard frame parts.
                if (item.Value.TypeName == "FrameSA")
                {
                    var frm = item.Value as FrameSA;
                    if (frm != null)
                    {
                        //预留关闭隐藏的方法
                        UpdateAllLine(frm.AttachObject.gameObject, false);
                        //显示
                        frm.FrameBarList.ForEach(x => SetMesh(x, true));
                        frm.VBarList.ForEach(x => SetMesh(x, true));
                        frm.HBarList.ForEach(x => SetMesh(x, true));
                        frm.CCBaseList.ForEach(x => SetCCBaseMeshRender(x, true));
                        // The arch lists are restored with the same SetMesh calls used to hide
                        // them, so renderers and colliders return together.
                        frm.ArcVBarList.ForEach(x => SetMesh(x, true));
                        frm.ArcGlassList.ForEach(x => SetMesh(x, true));
                        SetMesh(frm.ArcBar, true);

                        frm.HBarInfoList.ForEach(x => SetGameObjectCCBase(x, true));
                        frm.VBarInfoList.ForEach(x => SetGameObjectCCBase(x, true));
                        SetGameObjectCCBase(frm.hDownInfoLabel, true);
                        SetGameObjectCCBase(frm.vRightInfoLabel, true);
                        frm.ArcVBarInfoList.ForEach(x => SetGameObjectCCBase(x, true));

                        frm.HBarInfoList.ForEach(x => SetInfoLineCCBase(x, true));
                        frm.VBarInfoList.ForEach(x => SetInfoLineCCBase(x, true));
                        SetInfoLineCCBase(frm.hDownInfoLabel, true);
                        SetInfoLineCCBase(frm.vRightInfoLabel, true);
                        frm.ArcVBarInfoList.ForEach(x => SetInfoLineCCBase(x, true));
                        SetGameObjectCCBase(frm.brickWall, true);
                    }
                }
                // Restores every list the build hid, including the inner frame and both sub-areas.
                if (item.Value.TypeName == "FrameCAS")
                {
                    var frm = item.Value as FrameCAS;
                    if (frm != null)
                    {
                        //预留关闭隐藏的方法
                        UpdateAllLine(frm.AttachObject.gameObject, false);
                        //显示

                        frm.InFrameFixedBarList.ForEach(x => SetMesh(x, true));
                        frm.InFrameVariableBarList.ForEach(x => SetMesh(x, true));
                        frm.InFrameVariableGlassList.ForEach(x => SetMesh(x, true));
                        frm.FrameBarList.ForEach(x => SetMesh(x, true));
                        frm.InFrameVariableBarList.ForEach(x => SetMesh(x, true));
                        frm.VBarList.ForEach(x => SetMesh(x, true));
                        frm.HBarList.ForEach(x => SetMesh(x, true));
                        frm.CCBaseList.ForEach(x => SetCCBaseMeshRender(x, true));
                        frm.VBarListCASLeft.ForEach(x => SetMesh(x, true));
                        frm.HBarListCASLeft.ForEach(x => SetMesh(x, true));
                        frm.CCBaseListCASLeft.ForEach(x => SetCCBaseMeshRender(x, true));
                        frm.VBarListCASRight.ForEach(x => SetMesh(x, true));
                        frm.HBarListCASRight.ForEach(x => SetMesh(x, true));
                        frm.CCBaseListCASRight.ForEach(x => SetCCBaseMeshRender(x, true));

                        frm.HBarInfoList.ForEach(x => SetGameObjectCCBase(x, true));
                        frm.VBarInfoList.ForEach(x => SetGameObjectCCBase(x, true));
                        SetGameObjectCCBase(frm.hDownInfoLabel, true);
                        SetGameObjectCCBase(frm.vRightInfoLabel, true);

                        frm.HBarInfoList.ForEach(x => SetInfoLineCCBase(x, true));
                        frm.VBarInfoList.ForEach(x => SetInfoLineCCBase(x, true));
                        SetInfoLineCCBase(frm.hDownInfoLabel, true);
                        SetInfoLineCCBase(frm.vRightInfoLabel, true);
                        SetGameObjectCCBase(frm.brickWall, true);

                    }
                }
                // Restores the arc, the bottom, the glass and the inner bars, plus the two labels
                // this type has.
                if (item.Value.TypeName == "FrameA")
                {
                    var frm = item.Value as FrameA;
                    if (frm != null)
                    {
                        //预留关闭隐藏的方法
                        UpdateAllLine(frm.AttachObject.gameObject, false);
                        //显示
                        SetMesh(frm.ArcBarIn, true);
                        SetMesh(frm.ArcBarOut, true);
                        SetMesh(frm.BottomBar, true);
                        SetMesh(frm.ArcGlass, true);
                        frm.InFrameVariableBarList.ForEach(x => SetMesh(x, true));
                        SetGameObjectCCBase(frm.hUpInfoLabel, true);
                        SetGameObjectCCBase(frm.vRightInfoLabel, true);

                        // FrameA's restore ends with these label lines, since this type has no
                        // wall or brick wall object to reactivate.
                        SetInfoLineCCBase(frm.hUpInfoLabel, true);
                        SetInfoLineCCBase(frm.vRightInfoLabel, true);
                    }
                }
                // Join bars only had their own mesh hidden, so re-enabling it is the whole
                // restore.
                if (item.Value.TypeName == "JoinBar")
                {
                    var x = item.Value as JoinBar;
                    if (x != null && x.ParentFrame != null)
                    {
                        var frm = x.ParentFrame;
                        DXFPara dxfPara = frm.DxfParameter;

                        //显示
                        SetMesh(x, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Toggles the visible meshes behind one leaf or glass entry, picking the objects by TypeName.
    /// For leaf types it switches both the leaf frame's bars and the leaf's own object, and for
    /// sashes and fold leaves it does this for each element. A type name not listed here does
    /// nothing.
    /// </summary>
    private void SetCCBaseMeshRender(CCBase x, bool _value = false)
    {
        // Plain glass has only its own object to switch.
        if (x.TypeName == "Glass")
        {
            var _glass = x as Glass;
            if (_glass != null)
            {
                SetCCBaseMesh(_glass.AttachObject, _value);
            }
        }
        else if (x.TypeName == "GlassLeaf")
        {
            // A leaf without a frame still has its own object toggled.
            var _leaf = x as GlassLeaf;
            if (_leaf != null)
            {
                if (_leaf._frame != null)
                {
                    _leaf._frame.FrameBarList.ForEach(item => SetMesh(item, _value));
                }
                SetCCBaseMesh(_leaf.AttachObject, _value);
            }
        }
        else if (x.TypeName == "ScreenLeaf")
        {
            var _leaf = x as ScreenLeaf;
            if (_leaf != null)
            {
                if (_leaf._frame != null)
                {
                    _leaf._frame.FrameBarList.ForEach(item => SetMesh(item, _value));
                }
                SetCCBaseMesh(_leaf.AttachObject, _value);
            }
        }
        else if (x.TypeName == "LeafInLeaf")
        {
            var _leaf = x as LeafInLeaf;
            if (_leaf != null)
            {
                if (_leaf._frame != null)
                {
                    _leaf._frame.FrameBarList.ForEach(item => SetMesh(item, _value));
                }
                // A leaf inside a leaf has a second, child frame, and its bars are toggled as
                // well.
                if (_leaf._childFrame != null)
                {
                    _leaf._childFrame.FrameBarList.ForEach(item => SetMesh(item, _value));
                }
                SetCCBaseMesh(_leaf.AttachObject, _value);
            }
        }
        else if (x.TypeName == "DoubleGlassLeaf")
        {
            // Double leaves toggle each side's bars and own object only when that side has a
            // frame.
            var _leaf = x as DoubleGlassLeaf;
            if (_leaf != null)
            {
                // The _leftLeaf and _rightLeaf references themselves are read without a null
                // check.
                if (_leaf._leftLeaf._frame != null)
                {
                    _leaf._leftLeaf._frame.FrameBarList.ForEach(item => SetMesh(item, _value));
                    SetCCBaseMesh(_leaf._leftLeaf.AttachObject, _value);
                }
                if (_leaf._rightLeaf._frame != null)
                {
                    _leaf._rightLeaf._frame.FrameBarList.ForEach(item => SetMesh(item, _value));
                    SetCCBaseMesh(_leaf._rightLeaf.AttachObject, _value);
                }
            }
        }
        else if (x.TypeName == "DoubleScreenLeaf")
        {
            var _leaf = x as DoubleScreenLeaf;
            if (_leaf != null)
            {
                if (_leaf._leftLeaf._frame != null)
                {
                    _leaf._leftLeaf._frame.FrameBarList.ForEach(item => SetMesh(item, _value));
                    SetCCBaseMesh(_leaf._leftLeaf.AttachObject, _value);
                }
                if (_leaf._rightLeaf._frame != null)
                {
                    _leaf._rightLeaf._frame.FrameBarList.ForEach(item => SetMesh(item, _value));
                    SetCCBaseMesh(_leaf._rightLeaf.AttachObject, _value);
                }
            }
        }
        else if (x.TypeName == "GlassSash")
        {
            // Each sash element's leaf may be a SashLeaf or a ScreenLeaf, and the matching cast
            // supplies the frame. Any other leaf type leaves _leafFrame null, so only the
            // element's own object is switched.
            var _leaf = x as GlassSash;
            _leaf._sashElementList.ForEach(leaf =>
            {
                LeafFrame _leafFrame = null;
                // The string comparison decides which cast is used.
                if (leaf._sashLeaf.TypeName == "SashLeaf")
                {
                    _leafFrame = (leaf._sashLeaf as SashLeaf)._frame;
                }
                else if (leaf._sashLeaf.TypeName == "ScreenLeaf")
                {
                    _leafFrame = (leaf._sashLeaf as ScreenLeaf)._frame;
                }
                if (_leafFrame != null)
                {
                    _leafFrame.FrameBarList.ForEach(item => SetMesh(item, _value));
                }
                SetCCBaseMesh(leaf._sashLeaf.AttachObject, _value);
            });
        }
        else if (x.TypeName == "ScreenSash")
        {
            // Each element's leaf frame is read through a SashLeaf cast, and its own object is
            // toggled whether or not that frame exists.
            var _leaf = x as ScreenSash;
            _leaf._sashElementList.ForEach(leaf =>
            {
                LeafFrame _leafFrame = (leaf._sashLeaf as SashLeaf)._frame;
                if (_leafFrame != null)
                {
                    _leafFrame.FrameBarList.ForEach(item => SetMesh(item, _value));
                }
                SetCCBaseMesh(leaf._sashLeaf.AttachObject, _value);
            });
        }
        else if (x.TypeName == "FoldLeaf")
        {
            // Fold leaves hold their leaves directly, so each element's frame and object are
            // switched without a type check.
            var _leaf = x as FoldLeaf;
            _leaf._leafElementList.ForEach(leaf =>
            {
                LeafFrame _leafFrame = leaf._frame;
                if (_leafFrame != null)
                {
                    _leafFrame.FrameBarList.ForEach(item => SetMesh(item, _value));
                }
                SetCCBaseMesh(leaf.AttachObject, _value);
            });
        }
    }

    /// <summary>
    /// Gives each mullion a slightly different z scale from its position in the list: 0.999 − 0.001
    /// × index. Index 0 gives 0.999 and index 5 gives 0.994, so crossing mullions do not share a
    /// depth. A bar missing from the list falls back to index 0.
    /// </summary>
    private Vector3 GetMullionScale(Bar _currentBar, List<Bar> _barList)
    {
        float _epsilon = 0.999f;
        float _value = 0f;
        float _increaseEpsilon = 0.001f;
        // Linear search by ==. The first match wins, so a bar listed twice takes its first index.
        for (int i = 0; i < _barList.Count; i++)
        {
            if (_barList[i] == _currentBar)
            {
                _value = i;
                break;
            }
        }
        // With more than 999 bars the z scale would reach zero or go negative.
        return new Vector3(1f, 1f, _epsilon - _increaseEpsilon * _value);
    }

    /// <summary>
    /// Toggles the renderer and collider on the CCBase's own object only, not its children. A
    /// disabled MeshCollider takes no part in physics queries, so hidden bars stop being pickable.
    /// </summary>
    private void SetMesh(CCBase _ccBase, bool _value)
    {
        if (_ccBase == null) { return; }
        if (_ccBase.AttachObject == null) { return; }

        // A missing MeshRenderer or MeshCollider is simply skipped, so objects carrying just one
        // of them are still handled.
        var _mesh = _ccBase.AttachObject.GetComponent<MeshRenderer>();
        if (_mesh != null)
        {
            _mesh.enabled = _value;
        }

        // The collider follows the renderer so a hidden bar has no invisible hit area.
        var _collider = _ccBase.AttachObject.GetComponent<MeshCollider>();
        if (_collider != null)
        {
            _collider.enabled = _value;
        }
    }

    /// <summary>
    /// Same toggle for a raw GameObject. It returns on a null object and does not recurse into
    /// children.
    /// </summary>
    private void SetMesh(GameObject _object, bool _value)
    {
        if (_object == null) { return; }

        var _mesh = _object.GetComponent<MeshRenderer>();
        if (_mesh != null)
        {
            _mesh.enabled = _value;
        }

        var _collider = _object.GetComponent<MeshCollider>();
        if (_collider != null)
        {
            _collider.enabled = _value;
        }
    }

    /// <summary>
    /// Behaves the same as the GameObject overload of SetMesh.
    /// </summary>
    private void SetCCBaseMesh(GameObject _object, bool _value)
    {
        if (_object == null) { return; }

        var _mesh = _object.GetComponent<MeshRenderer>();
        if (_mesh != null)
        {
            _mesh.enabled = _value;
        }

        var _collider = _object.GetComponent<MeshCollider>();
        if (_collider != null)
        {
            _collider.enabled = _value;
        }
    }

    /// <summary>
    /// Activates or deactivates the whole AttachObject, and with it every child. Null CCBase or
    /// AttachObject is ignored.
    /// </summary>
    private void SetGameObjectCCBase(CCBase _ccBase, bool _value)
    {
        if (_ccBase == null) { return; }
        if (_ccBase.AttachObject == null) { return; }
        // SetActive hides children as well, unlike SetMesh, which is why labels are handled this
        // way.
        _ccBase.AttachObject.SetActive(_value);
    }

    /// <summary>
    /// Enables or disables LineRenderers under a GameObject by recursion. Each level finds the
    /// first LineRenderer in itself or an active descendant and then visits every child, so a deep
    /// renderer may be set more than once with the same value.
    /// </summary>
    private void SetInfoLine(GameObject _obj, bool _value)
    {
        if (_obj != null)
        {
            // GetComponentInChildren checks the object itself first, and by default ignores
            // inactive children.
            var _LineObject = _obj.GetComponentInChildren<LineRenderer>();
            if (_LineObject != null)
            {
                _LineObject.enabled = _value;
            }

            // Recursing over every child ensures LineRenderers beyond the first one found are also
            // reached.
            foreach (Transform child in _obj.transform)
            {
                SetInfoLine(child.gameObject, _value);
            }
        }
    }

    /// <summary>
    /// Same recursion as SetInfoLine, starting from a CCBase's AttachObject. It returns early on
    /// null.
    /// </summary>
    private void SetInfoLineCCBase(CCBase _ccBase, bool _value)
    {
        if (_ccBase == null) { return; }
        if (_ccBase.AttachObject == null) { return; }
        var _obj = _ccBase.AttachObject;
        
        if (_obj != null)
        {
            var _LineObject = _obj.GetComponentInChildren<LineRenderer>();
            if (_LineObject != null)
            {
                _LineObject.enabled = _value;
            }

            foreach (Transform child in _obj.transform)
            {
                SetInfoLine(child.gameObject, _value);
            }
        }
    }

    /// <summary>
    /// Same recursion as SetInfoLine but without a null check on the starting object. Both
    /// ChangeProfile and CloseProfile call it with false on the frame's AttachObject.
    /// </summary>
    private void UpdateAllLine(GameObject _obj, bool _value)
    {
        // Every level disables its first found LineRenderer, and the recursion then covers the
        // rest.
        var _LineObject = _obj.GetComponentInChildren<LineRenderer>();
        if (_LineObject != null)
        {
            _LineObject.enabled = _value;
        }

        foreach (Transform child in _obj.transform)
        {
            UpdateAllLine(child.gameObject, _value);
        }
    }

    /// <summary>
    /// Builds up to four wall boxes around a rectangular or sloped frame and groups them under one
    /// "WallGroup" child of this object: below the frame down to y = 0, an optional column on each
    /// side, and above the frame up to a fixed ceiling of 6.
    /// </summary>
    private void CreateWall(List<Vector3> ptList, float wallHeight, bool bleft = true, bool bRight = true)
    {
        if (!VirtualCCHelper.ParaConfig.LoadWall) { return; }
        if (ptList == null) { return; }
        // ptList must be the four corners in ChangeProfile's order. Any other count builds nothing
        // and leaves WallObjectList unchanged.
        if (ptList.Count != 4) { return; }

        GameObject _tmpWallGroup = new GameObject();
        // _offset is the left column's width and _down is the right column's width, both 2. The
        // ceiling is fixed at 6, so frames taller than that get a top wall whose upper edge lies
        // below its lower edge.
        float _offset = 2.0f;
        float _down = 2.0f;
        float ceilingHeight = 6.0f;
        float ceilingOffset = 0f;

        // Arguments are leftDown, leftUp, rightDown, rightUp. A frame standing at y = 0 makes this
        // wall zero-height, GetGameObject returns null, and no down wall is added.
        var downWall = GetGameObject(new Vector3(ptList[0].x, 0f, 0), ptList[0], new Vector3(ptList[3].x, 0f, 0), ptList[3]);
        if (downWall != null)
        {
            downWall.transform.SetParent(_tmpWallGroup.transform);
            downWall.name = "DownWall";
        }

        // Example with corners (1,0.5) … (3,0.5): the left column runs from x = −1 to 1 and y = 0
        // to 6.
        if (bleft)
        {
            var leftWall = GetGameObject(new Vector3(ptList[0].x - _offset, 0f, 0),
                                            new Vector3(ptList[0].x - _offset, ceilingOffset + ceilingHeight, 0),
                                            new Vector3(ptList[0].x, 0, 0),
                                            new Vector3(ptList[0].x, ceilingOffset + ceilingHeight, 0));
            if (leftWall != null)
            {
                leftWall.transform.SetParent(_tmpWallGroup.transform);
                leftWall.name = "LeftWall";
            }
        }
        // In the same example the right column runs from x = 3 to 5 and y = 0 to 6.
        if (bRight)
        {
            var rightWall = GetGameObject(new Vector3(ptList[3].x, 0f, 0),
                                            new Vector3(ptList[3].x, ceilingOffset + ceilingHeight, 0),
                                            new Vector3(ptList[3].x + _down, 0f, 0),
                                            new Vector3(ptList[3].x + _down, ceilingOffset + ceilingHeight, 0));
            if (rightWall != null)
            {
                rightWall.transform.SetParent(_tmpWallGroup.transform);
                rightWall.name = "RightWall";
            }
        }
        // The lower edge takes the left height from ptList[1] and the right height from ptList[2],
        // so a sloped frame gets a sloped lower edge. In the example this wall spans x 1 to 3 and
        // y 2 to 6.
        var topWall = GetGameObject(new Vector3(ptList[0].x, ptList[1].y, 0),
                                          new Vector3(ptList[0].x, ceilingOffset + ceilingHeight, 0),
                                          new Vector3(ptList[3].x, ptList[2].y, 0),
                                          new Vector3(ptList[3].x, ceilingOffset + ceilingHeight, 0));
        if (topWall != null)
        {
            topWall.transform.SetParent(_tmpWallGroup.transform);
            topWall.name = "TopWall";
        }

        // Parenting the group to this transform and adding it to WallObjectList lets CloseProfile
        // destroy all walls through their groups.
        _tmpWallGroup.transform.SetParent(transform);
        _tmpWallGroup.name = "WallGroup";

        // Only the group is tracked, and destroying it also removes the child walls.
        WallObjectList.Add(_tmpWallGroup);
    }

    /// <summary>
    /// Wall variant for a gabled frame. Five points are required, and the top is built from two
    /// walls from the eaves up to the apex and on to the ceiling.
    /// </summary>
    private void CreateTRWall(List<Vector3> ptList, float wallHeight, bool bleft = true, bool bRight = true)
    {
        if (!VirtualCCHelper.ParaConfig.LoadWall) { return; }
        if (ptList == null) { return; }
        // ptList[4] is the bottom-right corner here, not ptList[3] as in the four-point version.
        if (ptList.Count != 5) { return; }

        GameObject _tmpWallGroup = new GameObject();
        float _offset = 2.0f;
        float _down = 2.0f;
        float ceilingHeight = 6.0f;
        float ceilingOffset = 0f;

        // The down wall spans from the bottom-left to the bottom-right corner, which are points 0
        // and 4.
        var downWall = GetGameObject(new Vector3(ptList[0].x, 0f, 0), ptList[0], new Vector3(ptList[4].x, 0f, 0), ptList[4]);
        if (downWall != null)
        {
            downWall.transform.SetParent(_tmpWallGroup.transform);
            downWall.name = "DownWall";
        }

        if (bleft)
        {
            var leftWall = GetGameObject(new Vector3(ptList[0].x - _offset, 0f, 0),
                                            new Vector3(ptList[0].x - _offset, ceilingOffset + ceilingHeight, 0),
                                            new Vector3(ptList[0].x, 0, 0),
                                            new Vector3(ptList[0].x, ceilingOffset + ceilingHeight, 0));
            if (leftWall != null)
            {
                leftWall.transform.SetParent(_tmpWallGroup.transform);
                leftWall.name = "LeftWall";
            }
        }
        if (bRight)
        {
            var rightWall = GetGameObject(new Vector3(ptList[4].x, 0f, 0),
                                            new Vector3(ptList[4].x, ceilingOffset + ceilingHeight, 0),
                                            new Vector3(ptList[4].x + _down, 0f, 0),
                                            new Vector3(ptList[4].x + _down, ceilingOffset + ceilingHeight, 0));
            if (rightWall != null)
            {
                rightWall.transform.SetParent(_tmpWallGroup.transform);
                rightWall.name = "RightWall";
            }
        }
        // Left slope wall: its lower edge runs from the left eave (ptList[1]) to the apex
        // (ptList[2]), and its upper edge is at the ceiling.
        var topLeftWall = GetGameObject(new Vector3(ptList[0].x, ptList[1].y, 0),
                                          new Vector3(ptList[0].x, ceilingOffset + ceilingHeight, 0),
                                          ptList[2],
                                          new Vector3(ptList[2].x, ceilingOffset + ceilingHeight, 0));
        if (topLeftWall != null)
        {
            topLeftWall.transform.SetParent(_tmpWallGroup.transform);
            topLeftWall.name = "TopLeftWall";
        }
        // Right slope wall: lower edge from the apex to the right eave (ptList[3]).
        var topRightWall = GetGameObject(ptList[2],
                                         new Vector3(ptList[2].x, ceilingOffset + ceilingHeight, 0),
                                         ptList[3],
                                         new Vector3(ptList[3].x, ceilingOffset + ceilingHeight, 0));
        if (topRightWall != null)
        {
            topRightWall.transform.SetParent(_tmpWallGroup.transform);
            topRightWall.name = "TopRightWall";
        }
        _tmpWallGroup.transform.SetParent(transform);
        _tmpWallGroup.name = "WallGroup";

        WallObjectList.Add(_tmpWallGroup);
    }

    /// <summary>
    /// Wall variant for arched frames, with five points like the gable variant. The top wall is a
    /// band of thin boxes that follows a circle through the two eaves and the peak.
    /// </summary>
    private void CreateCAWall(List<Vector3> ptList, float wallHeight, bool bleft = true, bool bRight = true)
    {
        if (!VirtualCCHelper.ParaConfig.LoadWall) { return; }
        if (ptList == null) { return; }
        if (ptList.Count != 5) { return; }

        GameObject _tmpWallGroup = new GameObject();
        float _offset = 2.0f;
        float _down = 2.0f;
        float ceilingHeight = 6.0f;
        float ceilingOffset = 0f;

        // Same down wall as the gable version, using points 0 and 4.
        var downWall = GetGameObject(new Vector3(ptList[0].x, 0f, 0), ptList[0], new Vector3(ptList[4].x, 0f, 0), ptList[4]);
        if (downWall != null)
        {
            downWall.transform.SetParent(_tmpWallGroup.transform);
            downWall.name = "DownWall";
        }

        if (bleft)
        {
            var leftWall = GetGameObject(new Vector3(ptList[0].x - _offset, 0f, 0),
                                            new Vector3(ptList[0].x - _offset, ceilingOffset + ceilingHeight, 0),
                                            new Vector3(ptList[0].x, 0, 0),
                                            new Vector3(ptList[0].x, ceilingOffset + ceilingHeight, 0));
            if (leftWall != null)
            {
                leftWall.transform.SetParent(_tmpWallGroup.transform);
                leftWall.name = "LeftWall";
            }
        }
        if (bRight)
        {
            var rightWall = GetGameObject(new Vector3(ptList[4].x, 0f, 0),
                                            new Vector3(ptList[4].x, ceilingOffset + ceilingHeight, 0),
                                            new Vector3(ptList[4].x + _down, 0f, 0),
                                            new Vector3(ptList[4].x + _down, ceilingOffset + ceilingHeight, 0));
            if (rightWall != null)
            {
                rightWall.transform.SetParent(_tmpWallGroup.transform);
                rightWall.name = "RightWall";
            }
        }
        // GetArcGameObject returns null when any slice has zero height, and then the group has no
        // top wall.
        var topWall = GetArcGameObject(ptList, ceilingHeight + ceilingOffset);
        if (topWall != null)
        {
            topWall.transform.SetParent(_tmpWallGroup.transform);
            topWall.name = "TopWall";
        }
        _tmpWallGroup.transform.SetParent(transform);
        _tmpWallGroup.name = "WallGroup";

        WallObjectList.Add(_tmpWallGroup);
    }

    /// <summary>
    /// Builds one wall box: a quad from the four corners, pushed 0.08 forward and back in z to make
    /// a slab 0.16 deep. Each face gets its own four vertices, giving 24 in all, so every face can
    /// carry its own normal and UVs. Returns null when the left edge has no height.
    /// </summary>
    private GameObject GetGameObject(Vector3 leftDown, Vector3 leftUp, Vector3 rightDown, Vector3 rightUp)
    {
        // width feeds the rounded xLength used for top and bottom UVs. Only the left edge's height
        // is tested below.
        float width = Mathf.Abs(rightDown.x - leftDown.x);
        float height = Mathf.Abs(leftUp.y - leftDown.y);

        // A wall with no height is skipped. Callers check for null before parenting.
        if (height <= Single.Epsilon)
        {
            return null;
        }

        // Six faces × four vertices. Face f uses vertices 4f to 4f+3.
        Vector3[] vertices = new Vector3[24];
        Vector3[] Normals = new Vector3[24];
        // 36 indices. Each face's quad is split into triangles (a, a+1, a+2) and (a+3, a+2, a+1),
        // so face 1 gives 4, 5, 6 and 7, 6, 5. The vertex order below has to keep this pairing.
        int[] triangles = new int[6 * 3 * 2];
        int _count = 0;
        int tmpInt = 0;
        while (_count < triangles.Length)
        {
            triangles[_count] = tmpInt;
            triangles[_count + 1] = tmpInt + 1;
            triangles[_count + 2] = tmpInt + 2;
            triangles[_count + 3] = tmpInt + 3;
            triangles[_count + 4] = tmpInt + 2;
            triangles[_count + 5] = tmpInt + 1;
            _count += 6;
            tmpInt += 4;
        }

        //正面
        float xLength = float.Parse(width.ToString("#0.0"));
        float yLength = float.Parse(height.ToString("#0.0"));
        Vector2[] uvs = new Vector2[24];
        float half_width = width * 0.5f;
        float half_height = height * 0.5f;

        //front
        float halfXLength = 0f;
        // Half the wall depth. Front vertices sit at z = −0.08 and back vertices at +0.08.
        float halfRramesLength = 0.08f;

        // halfXLength is 0, so these offsets move only along z.
        var frontOffset = new Vector3(halfXLength, 0, -halfRramesLength);
        var backOffset = new Vector3(halfXLength, 0, halfRramesLength);
        // Front face (0 to 3) in the order leftDown, leftUp, rightDown, rightUp, which the
        // triangle pattern above turns into two triangles.
        vertices[0] = leftDown + frontOffset;
        vertices[1] = leftUp + frontOffset;
        vertices[2] = rightDown + frontOffset;
        vertices[3] = rightUp + frontOffset;

        // The back face lists the right side first, so the same index pattern winds it the other
        // way and it faces +z.
        vertices[4] = rightDown + backOffset;
        vertices[5] = rightUp + backOffset;
        vertices[6] = leftDown + backOffset;
        vertices[7] = leftUp + backOffset;

        // Faces 2 to 5 reuse positions from the front and back corners: left side, right side, top
        // and bottom.
        vertices[8] = vertices[6];
        vertices[9] = vertices[7];
        vertices[10] = vertices[0];
        vertices[11] = vertices[1];

        vertices[12] = vertices[2];
        vertices[13] = vertices[3];
        vertices[14] = vertices[4];
        vertices[15] = vertices[5];

        // Top face built from the upper corners of the front and back faces.
        vertices[16] = vertices[1];
        vertices[17] = vertices[7];
        vertices[18] = vertices[3];
        vertices[19] = vertices[5];

        vertices[20] = vertices[2];
        vertices[21] = vertices[4];
        vertices[22] = vertices[0];
        vertices[23] = vertices[6];

        // The front face lies at −z, so its normal is Vector3.back. Each group of four normals
        // matches one face in the vertex layout above.
        Normals[0] = Vector3.back;
        Normals[1] = Vector3.back;
        Normals[2] = Vector3.back;
        Normals[3] = Vector3.back;

        Normals[4] = Vector3.forward;
        Normals[5] = Vector3.forward;
        Normals[6] = Vector3.forward;
        Normals[7] = Vector3.forward;

        // Side normals are axis-aligned even when a slope tilts the quad, which is enough for
        // lighting a flat wall.
        Normals[8] = Vector3.left;
        Normals[9] = Vector3.left;
        Normals[10] = Vector3.left;
        Normals[11] = Vector3.left;

        Normals[12] = Vector3.right;
        Normals[13] = Vector3.right;
        Normals[14] = Vector3.right;
        Normals[15] = Vector3.right;

        Normals[16] = Vector3.up;
        Normals[17] = Vector3.up;
        Normals[18] = Vector3.up;
        Normals[19] = Vector3.up;

        Normals[20] = Vector3.down;
        Normals[21] = Vector3.down;
        Normals[22] = Vector3.down;
        Normals[23] = Vector3.down;

        float wallHeightLeft = Mathf.Abs(leftUp.y - leftDown.y);
        float wallHeightRight = Mathf.Abs(rightUp.y - rightDown.y);
        // The taller of the two upper corners. Both top UVs use it, so the texture on a sloped
        // wall is mapped as if the wall reached that height.
        float maxWallHeight = Mathf.Max(leftUp.y, rightUp.y);

        // Corner coordinates rounded to one decimal, the same way as xLength.
        float _leftx = float.Parse(leftDown.x.ToString("#0.0"));
        float _leftDowny = float.Parse(leftDown.y.ToString("#0.0"));
        float _rightx = float.Parse(rightDown.x.ToString("#0.0"));
        float _rightDowny = float.Parse(rightDown.y.ToString("#0.0"));
        float _maxy = float.Parse(maxWallHeight.ToString("#0.0"));

        // Front UVs are world coordinates, so the wall texture repeats once per unit and
        // neighbouring walls continue the same pattern. Example: leftDown.x = 1.0 gives u = 1.0.
        uvs[0] = new Vector2(_leftx, _leftDowny);
        uvs[1] = new Vector2(_leftx, _maxy);
        uvs[2] = new Vector2(_rightx, _rightDowny);
        uvs[3] = new Vector2(_rightx, _maxy);

        // Back UVs reuse the front values with the x coordinates swapped, matching the back face's
        // mirrored vertex order.
        uvs[4] = new Vector2(_leftx, _rightDowny);
        uvs[5] = new Vector2(_leftx, _maxy);
        uvs[6] = new Vector2(_rightx, _leftDowny);
        uvs[7] = new Vector2(_rightx, _maxy);

        // Side faces span 0.2 in u and the wall height in v, so the texture keeps its world-unit
        // scale along the height.
        float textureScale = 0.2f;
        uvs[8] = new Vector2(0f, 0f);
        uvs[9] = new Vector2(0f, yLength);
        uvs[10] = new Vector2(textureScale, 0f);
        uvs[11] = new Vector2(textureScale, yLength);

        uvs[12] = new Vector2(0f, 0f);
        uvs[13] = new Vector2(0f, yLength);
        uvs[14] = new Vector2(textureScale, 0f);
        uvs[15] = new Vector2(textureScale, yLength);

        // Top and bottom faces span the wall width in u and 0.2 in v.
        uvs[16] = new Vector2(0f, 0f);
        uvs[17] = new Vector2(0f, textureScale);
        uvs[18] = new Vector2(xLength, 0f);
        uvs[19] = new Vector2(xLength, textureScale);

        uvs[20] = new Vector2(0f, 0f);
        uvs[21] = new Vector2(0f, textureScale);
        uvs[22] = new Vector2(xLength, 0f);
        uvs[23] = new Vector2(xLength, textureScale);

        // A new Mesh and a fresh material lookup happen on each call, and the caller names and
        // parents the returned object.
        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.uv = uvs;
        mesh.normals = Normals;
        GameObject rightObject = new GameObject();
        MeshFilter _filter = rightObject.AddComponent<MeshFilter>();
        _filter.mesh = mesh;
        MeshRenderer _renderer = rightObject.AddComponent<MeshRenderer>();
        // Resources.Load returns null when the asset is missing, leaving the renderer without that
        // material.
        Material _widthMaterialWall = Resources.Load<Material>("Materials/Wall");
        _renderer.material = _widthMaterialWall;

        return rightObject;
    }

    /// <summary>
    /// Builds the top wall over an arch. It fits a circle through the two eaves (points 1 and 3)
    /// and the peak (point 2), cuts the arc between the eaves into 32 slices, and makes each slice
    /// a box from the arc up to totalHeight. Everything goes into one mesh, laid out like
    /// GetGameObject's box repeated 32 times.
    /// </summary>
    private GameObject GetArcGameObject(List<Vector3> ptList, float totalHeight)
    {
        // Number of slices along the arc.
        var _width = 32;
        //求圆心
        var _point2 = new Vector2(ptList[2].x, ptList[2].y);
        var _point1 = new Vector2(ptList[1].x, ptList[1].y);
        var _point3 = new Vector2(ptList[3].x, ptList[3].y);
        // The circle centre comes from VirtualCCHelper, and the radius is the distance from it to
        // the peak.
        var _center = VirtualCCHelper.GetArcCenterPt(_point2, _point1, _point3);
        var _radius = Vector2.Distance(_center, _point2);
        var _up = new Vector2(1f, 0f);
        // Start and end angles in degrees, measured by the helper's own convention from the +x
        // direction to each eave as seen from the centre.
        var _angleStart = VirtualCCHelper.CalAngle(VirtualCCHelper.AngleBetween(_up, _point1 - _center));
        var _angleEnd = VirtualCCHelper.CalAngle(VirtualCCHelper.AngleBetween(_up, _point3 - _center));
        // The step is the absolute angle difference divided by 32, and the loop walks down from
        // the start angle. Example: start 150° and end 30° give a 3.75° step, with slice i
        // spanning 150 − 3.75i to 150 − 3.75(i+1).
        float _angleOffset = Math.Abs(_angleStart - _angleEnd) / _width;

        // 6 faces × 4 vertices × 32 slices = 768 vertices.
        var _vertexCount = 6 * 4 * _width;
        Vector3[] vertices = new Vector3[_vertexCount];
        Vector3[] Normals = new Vector3[_vertexCount];
        Vector2[] UVS = new Vector2[_vertexCount];
        // 768 × 6 / 4 = 1152 indices, two triangles for each group of four vertices, filled by the
        // same pattern as GetGameObject.
        int[] triangles = new int[_vertexCount * 2 * 3 / 4];

        var _count = 0;
        var _tempInt = 0;
        while (_count < triangles.Length)
        {
            triangles[_count] = _tempInt;
            triangles[_count + 1] = _tempInt + 1;
            triangles[_count + 2] = _tempInt + 2;
            triangles[_count + 3] = _tempInt + 3;
            triangles[_count + 4] = _tempInt + 2;
            triangles[_count + 5] = _tempInt + 1;
            _count += 6;
            _tempInt += 4;
        }
        //按分割排序
        for (int i = 0; i < _width; i++)
        {
            // Angles are converted to radians for Math.Cos and Math.Sin.
            var _angleCurrent = VirtualCCHelper.ConvertDegreesToRadians(_angleStart - (i) * _angleOffset);
            var _angleNext = VirtualCCHelper.ConvertDegreesToRadians(_angleStart - (i + 1) * _angleOffset);

            // Point on the circle: centre + radius × (cos, sin).
            Vector2 _currentPt = new Vector2((float)(_radius * Math.Cos(_angleCurrent)), (float)(_radius * Math.Sin(_angleCurrent))) + _center;
            Vector2 _nextPt = new Vector2((float)(_radius * Math.Cos(_angleNext)), (float)(_radius * Math.Sin(_angleNext))) + _center;

            //方框四角
            Vector3 _currentDown = _currentPt;
            // The upper corners keep the arc point's x and take y = totalHeight, so each slice is
            // a vertical strip from the arc up to the ceiling.
            Vector3 _currentUp = new Vector2(_currentPt.x, totalHeight);
            Vector3 _nextDown = _nextPt;
            Vector3 _nextUp = new Vector2(_nextPt.x, totalHeight);

            //求方框长宽
            float width = Mathf.Abs(_nextDown.x - _currentDown.x);
            float height = Mathf.Abs(_currentUp.y - _currentDown.y);

            // If any slice reaches the ceiling exactly, the whole arch wall is dropped, not just
            // that slice.
            if (height <= Single.Epsilon)
            {
                return null;
            }

            //正面
            float xLength = float.Parse(width.ToString("#0.0"));
            float yLength = float.Parse(height.ToString("#0.0"));
            float half_width = width * 0.5f;
            float half_height = height * 0.5f;

            //front
            float halfXLength = 0f;
            float halfRramesLength = 0.08f;

            var frontOffset = new Vector3(halfXLength, 0, -halfRramesLength);
            var backOffset = new Vector3(halfXLength, 0, halfRramesLength);
            // Slice i owns vertices 24i to 24i+23, in the same face order as GetGameObject.
            vertices[24 * i] = _currentDown + frontOffset;
            vertices[24 * i + 1] = _currentUp + frontOffset;
            vertices[24 * i + 2] = _nextDown + frontOffset;
            vertices[24 * i + 3] = _nextUp + frontOffset;

            vertices[24 * i + 4] = _nextDown + backOffset;
            vertices[24 * i + 5] = _nextUp + backOffset;
            vertices[24 * i + 6] = _currentDown + backOffset;
            vertices[24 * i + 7] = _currentUp + backOffset;

            vertices[24 * i + 8] = vertices[24 * i + 6];
            vertices[24 * i + 9] = vertices[24 * i + 7];
            vertices[24 * i + 10] = vertices[24 * i];
            vertices[24 * i + 11] = vertices[24 * i + 1];

            vertices[24 * i + 12] = vertices[24 * i + 2];
            vertices[24 * i + 13] = vertices[24 * i + 3];
            vertices[24 * i + 14] = vertices[24 * i + 4];
            vertices[24 * i + 15] = vertices[24 * i + 5];

            vertices[24 * i + 16] = vertices[24 * i + 1];
            vertices[24 * i + 17] = vertices[24 * i + 7];
            vertices[24 * i + 18] = vertices[24 * i + 3];
            vertices[24 * i + 19] = vertices[24 * i + 5];

            vertices[24 * i + 20] = vertices[24 * i + 2];
            vertices[24 * i + 21] = vertices[24 * i + 4];
            vertices[24 * i + 22] = vertices[24 * i];
            vertices[24 * i + 23] = vertices[24 * i + 6];


            Normals[24 * i] = Vector3.back;
            Normals[24 * i + 1] = Vector3.back;
            Normals[24 * i + 2] = Vector3.back;
            Normals[24 * i + 3] = Vector3.back;

            Normals[24 * i + 4] = Vector3.forward;
            Normals[24 * i + 5] = Vector3.forward;
            Normals[24 * i + 6] = Vector3.forward;
            Normals[24 * i + 7] = Vector3.forward;

            Normals[24 * i + 8] = Vector3.left;
            Normals[24 * i + 9] = Vector3.left;
            Normals[24 * i + 10] = Vector3.left;
            Normals[24 * i + 11] = Vector3.left;

            Normals[24 * i + 12] = Vector3.right;
            Normals[24 * i + 13] = Vector3.right;
            Normals[24 * i + 14] = Vector3.right;
            Normals[24 * i + 15] = Vector3.right;

            Normals[24 * i + 16] = Vector3.up;
            Normals[24 * i + 17] = Vector3.up;
            Normals[24 * i + 18] = Vector3.up;
            Normals[24 * i + 19] = Vector3.up;

            Normals[24 * i + 20] = Vector3.down;
            Normals[24 * i + 21] = Vector3.down;
            Normals[24 * i + 22] = Vector3.down;
            Normals[24 * i + 23] = Vector3.down;

            // Here values are rounded to three decimals, finer than GetGameObject's one decimal,
            // because slices are narrow.
            float _x = float.Parse(width.ToString("#0.000"));
            float _y = float.Parse(height.ToString("#0.000"));

            float wallHeightLeft = Mathf.Abs(_currentUp.y - _currentDown.y);
            float wallHeightRight = Mathf.Abs(_nextUp.y - _nextDown.y);
            // The two upper corners share totalHeight, so this is simply the ceiling height.
            float maxWallHeight = Mathf.Max(_currentUp.y, _nextUp.y);

            float _leftx = float.Parse(_currentDown.x.ToString("#0.000"));
            float _leftDowny = float.Parse(_currentDown.y.ToString("#0.000"));
            float _rightx = float.Parse(_nextDown.x.ToString("#0.000"));
            float _rightDowny = float.Parse(_nextDown.y.ToString("#0.000"));
            float _maxy = float.Parse(maxWallHeight.ToString("#0.000"));

            // Front UVs follow world x and y, so the texture runs on continuously across slices.
            UVS[24 * i] = new Vector2(float.Parse(_currentDown.x.ToString("#0.000")), _leftDowny);
            UVS[24 * i + 1] = new Vector2(float.Parse(_currentDown.x.ToString("#0.000")), _maxy);
            UVS[24 * i + 2] = new Vector2(float.Parse(_nextDown.x.ToString("#0.000")), _rightDowny);
            UVS[24 * i + 3] = new Vector2(float.Parse(_nextDown.x.ToString("#0.000")), _maxy);

            // Back UVs swap x between the current and next points to match the mirrored vertex
            // order of the back face.
            UVS[24 * i + 4] = new Vector2(float.Parse(_currentDown.x.ToString("#0.000")), _rightDowny);
            UVS[24 * i + 5] = new Vector2(float.Parse(_currentDown.x.ToString("#0.000")), _maxy);
            UVS[24 * i + 6] = new Vector2(float.Parse(_nextDown.x.ToString("#0.000")), _leftDowny);
            UVS[24 * i + 7] = new Vector2(float.Parse(_nextDown.x.ToString("#0.000")), _maxy);

            float textureScale = 0.2f;
            UVS[24 * i + 8] = new Vector2(0f, 0f);
            UVS[24 * i + 9] = new Vector2(0f, _y);
            UVS[24 * i + 10] = new Vector2(textureScale, 0f);
            UVS[24 * i + 11] = new Vector2(textureScale, _y);

            UVS[24 * i + 12] = new Vector2(0f, 0f);
            UVS[24 * i + 13] = new Vector2(0f, _y);
            UVS[24 * i + 14] = new Vector2(textureScale, 0f);
            UVS[24 * i + 15] = new Vector2(textureScale, _y);

            UVS[24 * i + 16] = new Vector2(0f, 0f);
            UVS[24 * i + 17] = new Vector2(0f, textureScale);
            UVS[24 * i + 18] = new Vector2(_x, 0f);
            UVS[24 * i + 19] = new Vector2(_x, textureScale);

            UVS[24 * i + 20] = new Vector2(0f, 0f);
            UVS[24 * i + 21] = new Vector2(0f, textureScale);
            UVS[24 * i + 22] = new Vector2(_x, 0f);
            UVS[24 * i + 23] = new Vector2(_x, textureScale);
        }




        // One mesh holds all 32 slices, so the arch wall is a single GameObject.
        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.uv = UVS;
        mesh.normals = Normals;
        GameObject rightObject = new GameObject();
        MeshFilter _filter = rightObject.AddComponent<MeshFilter>();
        _filter.mesh = mesh;
        MeshRenderer _renderer = rightObject.AddComponent<MeshRenderer>();
        Material _widthMaterialWall = Resources.Load<Material>("Materials/Wall");
        _renderer.material = _widthMaterialWall;

        return rightObject;
    }

    /// <summary>
    /// Puts one frame profile on a side bar. The copy of AnalyticGame_G is parented to the bar's
    /// object, and DFXFileAnalytic is asked to load the frame profile file into a box FrameWidthM
    /// wide, the bar's profile length plus both allowances tall, and FrameDepthM deep from −depth
    /// to 0. It is then placed, rotated by zRot and scaled in the bar's local space.
    /// </summary>
    private void CreateFrameDXF(Bar _bar, float zRot, AddLengthStruct addLengthStruct, DXFPara _dxfPara)
    {
        // Created at the origin and registered in ProfileGameObject immediately, before the
        // profile load.
        GameObject analyticGameObject = Instantiate(AnalyticGame_G, Vector3.zero, Quaternion.identity);
        //存进ProfileGameObject
        ProfileGameObject.Add(analyticGameObject);
        // Parenting to the bar means the position and rotation set below are relative to the bar
        // object.
        analyticGameObject.transform.SetParent(_bar.AttachObject.transform);
        DFXFileAnalytic dxfFileAnalytic = analyticGameObject.GetComponent<DFXFileAnalytic>();

        // Profile width across the bar.
        float _frameLengthM = _dxfPara.FrameWidthM;
        // Example: ProfileLengthLeft 1.2 with 0.05 added at each end gives 1.3.
        float _frameHeightM = _bar.ProfileLengthLeft + addLengthStruct._topAddLength + addLengthStruct._bottomAddLength;
        float _frameDepthM = _dxfPara.FrameDepthM;
        // The box is centred on the object in x and y and extends from z = −depth to 0. The bar's
        // end offsets are passed through with it.
        var _FrameProStruct = new FrameProfileStruct(-0.5f * _frameLengthM, 0.5f * _frameLengthM,
                                                 -0.5f * _frameHeightM, 0.5f * _frameHeightM,
                                                 -_frameDepthM, 0,
                                                 _bar.TopOffset, _bar.BottomOffset);
        // The path is relative, for example "<folder>/frame.dxf", so the profile comes from
        // whatever folder flodName holds now.
        dxfFileAnalytic.LoadProfile(flodName + frameProfile, _FrameProStruct, false, true);

        // A top bar stays at the bar's origin. Other sides are moved along their own y to line the
        // profile up with the bar and its allowance.
        if (_bar._barPosition == BarPosition.Top)
        {
            analyticGameObject.transform.localPosition = Vector3.zero;
        }
        else
        {
            // Shift is half of (profile length − bar length + top allowance − bottom allowance).
            // Example: 0.5 × (1.2 − 1.0 + 0.05 − 0.05) = 0.1. With only a 0.04 top allowance and
            // equal lengths the shift is 0.02, which puts the extra length at the top end.
            analyticGameObject.transform.localPosition = new Vector3(0f, (0.5f * (_bar.ProfileLengthLeft - _bar.GetBarlenghtM() + addLengthStruct._topAddLength - addLengthStruct._bottomAddLength)), 0f);
        }

        // Rotation is about z only, so the profile stays in the bar's plane.
        analyticGameObject.transform.localRotation = Quaternion.Euler(0f, 0f, zRot);
        // The helper's z scale, for example 0.995 for a lengthened bar or 1 for none.
        analyticGameObject.transform.localScale = addLengthStruct._objectScale;
    }

    /// <summary>
    /// Gabled top bar: builds two frame profiles, named LeftProfile and RightProfile, parented to
    /// the folding bar. Each is placed at that half's centre point and rotated by zRot plus that
    /// half's slope.
    /// </summary>
    private void CreateCCBaseFrameTRBar(FoldingBar _bar, float zRot, AddLengthStruct addLengthStruct, DXFPara _dxfPara)
    {
        //创建左侧轮廓
        GameObject analyticGameObject = Instantiate(AnalyticGame_G, Vector3.zero, Quaternion.identity);
        analyticGameObject.name = "LeftProfile";
        //存进ProfileGameObject
        ProfileGameObject.Add(analyticGameObject);
        analyticGameObject.transform.SetParent(_bar.AttachObject.transform);
        DFXFileAnalytic dxfFileAnalytic = analyticGameObject.GetComponent<DFXFileAnalytic>();

        float _frameLengthM = _dxfPara.FrameWidthM;
        // Both halves use the height computed from ProfileLengthLeft and the allowance passed in.
        float _frameHeightM = _bar.ProfileLengthLeft + addLengthStruct._topAddLength + addLengthStruct._bottomAddLength;
        float _frameDepthM = _dxfPara.FrameDepthM;
        var _FrameProStruct = new FrameProfileStruct(-0.5f * _frameLengthM, 0.5f * _frameLengthM,
                                                 -0.5f * _frameHeightM, 0.5f * _frameHeightM,
                                                 -_frameDepthM, 0,
                                                 _bar.LeftTopOffset, _bar.LeftBottomOffset);
        dxfFileAnalytic.LoadProfile(flodName + frameProfile, _FrameProStruct, false, true);
        // Unlike CreateFrameDXF, the position comes straight from the bar's stored centre point
        // for the left half.
        analyticGameObject.transform.localPosition = _bar.LeftProfileCenterPtM3;
        // Example: zRot 270 with a 30° left slope gives 300°.
        analyticGameObject.transform.localRotation = Quaternion.Euler(0f, 0f, zRot + _bar.LeftTopslope);
        analyticGameObject.transform.localScale = addLengthStruct._objectScale;

        //创建右侧轮廓
        GameObject analyticGameObjectRight = Instantiate(AnalyticGame_G, Vector3.zero, Quaternion.identity);
        // The right half repeats the left half with the right offsets, centre point and slope.
        analyticGameObjectRight.name = "RightProfile";
        //存进ProfileGameObject
        ProfileGameObject.Add(analyticGameObjectRight);
        analyticGameObjectRight.transform.SetParent(_bar.AttachObject.transform);
        DFXFileAnalytic dxfFileAnalyticRight = analyticGameObjectRight.GetComponent<DFXFileAnalytic>();

        // Only the end offsets differ from the left half's box.
        var _FrameProStructRight = new FrameProfileStruct(-0.5f * _frameLengthM, 0.5f * _frameLengthM,
                                                 -0.5f * _frameHeightM, 0.5f * _frameHeightM,
                                                 -_frameDepthM, 0,
                                                 _bar.RightTopOffset, _bar.RightBottomOffset);
        dxfFileAnalyticRight.LoadProfile(flodName + frameProfile, _FrameProStructRight, false, true);
        analyticGameObjectRight.transform.localPosition = _bar.RightProfileCenterPtM3;
        analyticGameObjectRight.transform.localRotation = Quaternion.Euler(0f, 0f, zRot + _bar.RightTopslope);
        analyticGameObjectRight.transform.localScale = addLengthStruct._objectScale;
    }

    /// <summary>
    /// Puts the arc profile on an arched bar. It loads the frame profile through LoadProfileArcBar
    /// with the bar's arc height, then applies the fixed arc scale and z shift. No allowance
    /// applies.
    /// </summary>
    private void CreateCCBaseFrameCABar(ArcBar _bar, float zRot, DXFPara _dxfPara)
    {
        GameObject analyticGameObject = Instantiate(AnalyticGame_G, Vector3.zero, Quaternion.identity);
        analyticGameObject.name = "TopArcProfile";
        //存进ProfileGameObject
        ProfileGameObject.Add(analyticGameObject);
        analyticGameObject.transform.SetParent(_bar.AttachObject.transform);
        DFXFileAnalytic dxfFileAnalytic = analyticGameObject.GetComponent<DFXFileAnalytic>();

        float _frameLengthM = _dxfPara.FrameWidthM;
        // The height is the bar's profile length, with no allowance added.
        float _frameHeightM = _bar.ProfileLengthLeft;
        float _frameDepthM = _dxfPara.FrameDepthM;
        // The arc variant of the profile box carries ArcHeightM in place of end offsets.
        var _FrameProStruct = new FrameProfileArcBarStruct(-0.5f * _frameLengthM, 0.5f * _frameLengthM,
                                                 -0.5f * _frameHeightM, 0.5f * _frameHeightM,
                                                 -_frameDepthM, 0,
                                                 _bar.ArcHeightM);
        // LoadProfileArcBar takes the arc struct, so straight and arched profiles use different
        // loaders.
        dxfFileAnalytic.LoadProfileArcBar(flodName + frameProfile, _FrameProStruct, false);
        // Shift of (0.98 − 1) × 0.01 = −0.0002 in local z, matching the reduced depth of the arc
        // scale.
        analyticGameObject.transform.localPosition = Vector3.zero + new Vector3(0f, 0f, (objectScaleArc.z - 1f) * 0.01f);
        analyticGameObject.transform.localRotation = Quaternion.Euler(0f, 0f, zRot);
        // 0.98 in z is the smallest of the depth scales, so the arc sits inside any straight
        // profile meeting it.
        analyticGameObject.transform.localScale = objectScaleArc;
    }

    /// <summary>
    /// Arched frames of this kind share the same arc profile builder.
    /// </summary>
    private void CreateCCBaseFrameSABar(ArcBar _bar, float zRot, DXFPara _dxfPara)
    {
        CreateCCBaseFrameCABar(_bar, zRot, _dxfPara);
    }

    /// <summary>
    /// Mullion profile with no allowance. It is parented to this component, not to the bar,
    /// positioned at ProfileCenterPtM3 relative to this transform, and given a z scale from its
    /// index in the frame's HVBarList.
    /// </summary>
    private void CreateMullionDXF(Bar x, Frame frm, float zRot = 0f)
    {
        GameObject analyticGameObject = Instantiate(AnalyticGame_G, Vector3.zero, Quaternion.identity);
        // Because this transform is the parent, the bar's profile centre must be in the same space
        // as this component's local coordinates.
        analyticGameObject.transform.SetParent(transform);
        analyticGameObject.name = "DXF_" + x.AttachObject.name;
        DFXFileAnalytic dxfFileAnalytic = analyticGameObject.GetComponent<DFXFileAnalytic>();

        // Width and depth come from the frame's own DXF parameters.
        float _mullionLengthM = frm.DxfParameter.MullionWidthM;
        float _mullionHeightM = x.ProfileLengthLeft;
        float _mullionDepthM = frm.DxfParameter.MullionDepthM;

        // Same box layout as the frame profile, sized by the mullion dimensions.
        var _FrameProStruct = new FrameProfileStruct(-0.5f * _mullionLengthM, 0.5f * _mullionLengthM,
                                                     -0.5f * _mullionHeightM, 0.5f * _mullionHeightM,
                                                     -_mullionDepthM, 0,
                                                     x.TopOffset, x.BottomOffset);
        dxfFileAnalytic.LoadProfile(flodName + mullionProfile, _FrameProStruct, false, true);
        // ProfileCenterPtM3 is used here. The allowance overload below uses CenterPtM3.
        analyticGameObject.transform.localPosition = x.ProfileCenterPtM3;
        analyticGameObject.transform.localRotation = Quaternion.Euler(0f, 0f, zRot);
        // Each mullion gets its own slightly different depth, so crossing mullions do not overlap
        // exactly.
        analyticGameObject.transform.localScale = GetMullionScale(x, frm.HVBarList);
        ProfileGameObject.Add(analyticGameObject);
    }

    /// <summary>
    /// Mullion overload with explicit rotation and allowance, used for the inner bars of FrameCAS.
    /// It is also parented to this component, and its scale comes from HVBarList.
    /// </summary>
    private void CreateMullionDXF(Bar _bar, float zRot, AddLengthStruct addLengthStruct, Frame frm)
    {
        GameObject analyticGameObject = Instantiate(AnalyticGame_G, Vector3.zero, Quaternion.identity);
        analyticGameObject.transform.SetParent(transform);
        analyticGameObject.name = "DXF_" + _bar.AttachObject.name;
        DFXFileAnalytic dxfFileAnalytic = analyticGameObject.GetComponent<DFXFileAnalytic>();

        float _mullionLengthM = frm.DxfParameter.MullionWidthM;
        // Example: profile length 0.9 with 0.02 at the top and 0.03 at the bottom gives 0.95.
        float _mullionHeightM = _bar.ProfileLengthLeft + addLengthStruct._topAddLength + addLengthStruct._bottomAddLength;
        float _mullionDepthM = frm.DxfParameter.MullionDepthM;

        var _FrameProStruct = new FrameProfileStruct(-0.5f * _mullionLengthM, 0.5f * _mullionLengthM,
                                                     -0.5f * _mullionHeightM, 0.5f * _mullionHeightM,
                                                     -_mullionDepthM, 0,
                                                     _bar.TopOffset, _bar.BottomOffset);
        dxfFileAnalytic.LoadProfile(flodName + mullionProfile, _FrameProStruct, false, true);
        // The position is the bar's centre point with no shift for unequal allowances, so the
        // extra length is split evenly around the centre.
        analyticGameObject.transform.localPosition = _bar.CenterPtM3;
        analyticGameObject.transform.localRotation = Quaternion.Euler(0f, 0f, zRot);
        analyticGameObject.transform.localScale = GetMullionScale(_bar, frm.HVBarList);
        ProfileGameObject.Add(analyticGameObject);
    }

    /// <summary>
    /// Variable inner bars of FrameCAS. The profile is parented to the bar itself at local zero,
    /// rotated by the bar's slope plus 90°, and keeps the prefab's scale because none is set.
    /// </summary>
    private void CreateMullionDXFFrameCAS(Bar x, Frame frm, AddLengthStruct addLengthStruct)
    {
        GameObject analyticGameObject = Instantiate(AnalyticGame_G, Vector3.zero, Quaternion.identity);
        // With the bar as parent, local zero puts the profile at the bar object's origin.
        analyticGameObject.transform.SetParent(x.AttachObject.transform);
        analyticGameObject.name = "DXF_" + x.AttachObject.name;
        DFXFileAnalytic dxfFileAnalytic = analyticGameObject.GetComponent<DFXFileAnalytic>();

        float _mullionLengthM = frm.DxfParameter.MullionWidthM;
        float _mullionHeightM = x.ProfileLengthLeft + addLengthStruct._topAddLength + addLengthStruct._bottomAddLength;
        float _mullionDepthM = frm.DxfParameter.MullionDepthM;

        var _FrameProStruct = new FrameProfileStruct(-0.5f * _mullionLengthM, 0.5f * _mullionLengthM,
                                                     -0.5f * _mullionHeightM, 0.5f * _mullionHeightM,
                                                     -_mullionDepthM, 0,
                                                     x.TopOffset, x.BottomOffset);
        dxfFileAnalytic.LoadProfile(flodName + mullionProfile, _FrameProStruct, false, true);
        // The allowance only lengthens the box. No position shift compensates for it.
        analyticGameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        // The rotation comes from the bar's own slope. Callers pass no zRot.
        analyticGameObject.transform.localRotation = Quaternion.Euler(0f, 0f, x._topslope + 90f);
        ProfileGameObject.Add(analyticGameObject);
    }

    /// <summary>
    /// Arc overload that uses mullion dimensions and the mullion profile file, for inner arcs such
    /// as FrameCAS's ArcInBar. It is parented to the arc bar with the same fixed arc scale and
    /// shift as frame arcs.
    /// </summary>
    private void CreateMullionDXF(ArcBar _bar, float zRot, DXFPara _dxfPara)
    {
        GameObject analyticGameObject = Instantiate(AnalyticGame_G, Vector3.zero, Quaternion.identity);
        analyticGameObject.name = "DXF_TopArcProfile";
        //存进ProfileGameObject
        ProfileGameObject.Add(analyticGameObject);
        analyticGameObject.transform.SetParent(_bar.AttachObject.transform);
        DFXFileAnalytic dxfFileAnalytic = analyticGameObject.GetComponent<DFXFileAnalytic>();

        // Mullion width and depth replace the frame values used by CreateCCBaseFrameCABar.
        float _frameLengthM = _dxfPara.MullionWidthM;
        float _frameHeightM = _bar.ProfileLengthLeft;
        float _frameDepthM = _dxfPara.MullionDepthM;
        var _FrameProStruct = new FrameProfileArcBarStruct(-0.5f * _frameLengthM, 0.5f * _frameLengthM,
                                                 -0.5f * _frameHeightM, 0.5f * _frameHeightM,
                                                 -_frameDepthM, 0,
                                                 _bar.ArcHeightM);
        dxfFileAnalytic.LoadProfileArcBar(flodName + mullionProfile, _FrameProStruct, false);
        analyticGameObject.transform.localPosition = Vector3.zero + new Vector3(0f, 0f, (objectScaleArc.z - 1f) * 0.01f);
        analyticGameObject.transform.localRotation = Quaternion.Euler(0f, 0f, zRot);
        analyticGameObject.transform.localScale = objectScaleArc;
    }

    /// <summary>
    /// Mullion profile for FrameA's inner bars. It is parented to this component at
    /// ProfileCenterPtM3, takes the caller's rotation, and keeps the prefab's scale.
    /// </summary>
    private void CreateMullionDXFFrameA(Bar x, DXFPara _dxfPara, float zRot = 0f)
    {
        GameObject analyticGameObject = Instantiate(AnalyticGame_G, Vector3.zero, Quaternion.identity);
        // Same parenting as CreateMullionDXF, so the profile centre is read relative to this
        // transform.
        analyticGameObject.transform.SetParent(transform);
        analyticGameObject.name = "DXF_" + x.AttachObject.name;
        DFXFileAnalytic dxfFileAnalytic = analyticGameObject.GetComponent<DFXFileAnalytic>();

        float _mullionLengthM = _dxfPara.MullionWidthM;
        float _mullionHeightM = x.ProfileLengthLeft;
        float _mullionDepthM = _dxfPara.MullionDepthM;

        var _FrameProStruct = new FrameProfileStruct(-0.5f * _mullionLengthM, 0.5f * _mullionLengthM,
                                                     -0.5f * _mullionHeightM, 0.5f * _mullionHeightM,
                                                     -_mullionDepthM, 0,
                                                     x.TopOffset, x.BottomOffset);
        dxfFileAnalytic.LoadProfile(flodName + mullionProfile, _FrameProStruct, false, true);
        analyticGameObject.transform.localPosition = x.ProfileCenterPtM3;
        analyticGameObject.transform.localRotation = Quaternion.Euler(0f, 0f, zRot);
        ProfileGameObject.Add(analyticGameObject);
    }

    /// <summary>
    /// Builds leaf profiles and leaf glass for one CCBase entry. GlassLeaf gets four side profiles
    /// and a pane. GlassSash gets per-element profiles whose side extensions depend on where each
    /// leaf sits. Any other type name produces nothing.
    /// </summary>
    private void CreateCCBaseDXF(CCBase x, DXFPara _dxfPara)
    {
        // Reading _frame assumes the leaf has one. A GlassLeaf without a frame would throw here.
        if (x.TypeName == "GlassLeaf")
        {
            var _leaf = x as GlassLeaf;
            var _leafFrame = _leaf._frame;
            // Each side is pushed outward by AddLeafFrameLengthM along its own normal direction
            // and back by LeafDepthOffsetM in z. CreateLeafDXF also lengthens each side by twice
            // that amount, so the corners meet.
            CreateLeafDXF(_leafFrame.leftBar, 0, new Vector3(-_dxfPara.AddLeafFrameLengthM, 0, _dxfPara.LeafDepthOffsetM), _dxfPara, _leafFrame);
            CreateLeafDXF(_leafFrame.rightBar, 180, new Vector3(_dxfPara.AddLeafFrameLengthM, 0.0f, _dxfPara.LeafDepthOffsetM), _dxfPara, _leafFrame);
            CreateLeafDXF(_leafFrame.topBar, 270, new Vector3(0, _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafDepthOffsetM), _dxfPara, _leafFrame);
            CreateLeafDXF(_leafFrame.bottomBar, 90, new Vector3(0.0f, -_dxfPara.AddLeafFrameLengthM, _dxfPara.LeafDepthOffsetM), _dxfPara, _leafFrame);
            // The pane uses LeafDepthOffsetM, the same depth as the leaf profiles above.
            CreateCCBaseGlass(_dxfPara, _leafFrame);
        }
        // Sliding sash: the depth offset comes from each SashLeaf's pathway, and which sides get
        // extended depends on the number of elements and each leaf's position.
        if (x.TypeName == "GlassSash")
        {
            var _sash = x as GlassSash;
            Debug.Log("_sash Count:" + _sash.Count);

            // With exactly two elements, the side of each leaf is decided from its start and end
            // x. With any other count, GlassPosId decides.
            if (_sash._sashElementList.Count == 2)
            {
                _sash._sashElementList.ForEach(leaf =>
                {
                    LeafFrame _leafFrame = null;
                    // SashLeaf and ScreenLeaf are handled. Other leaf types produce nothing.
                    if (leaf._sashLeaf.TypeName == "SashLeaf")
                    {
                        var _SashLeaf = leaf._sashLeaf as SashLeaf;
                        _leafFrame = _SashLeaf._frame;
                        float _sashLeafDepthOffsetM = 0f;
                        // Pathways 0 to 3 pick their own depth offset. Any other value leaves 0,
                        // putting the leaf at the frame's face depth.
                        if (_SashLeaf._pathway == 0)
                        {
                            _sashLeafDepthOffsetM = _dxfPara.Leaf0WayDepthOffsetM;
                        }
                        else if (_SashLeaf._pathway == 1)
                        {
                            _sashLeafDepthOffsetM = _dxfPara.Leaf1WayDepthOffsetM;
                        }
                        else if (_SashLeaf._pathway == 2)
                        {
                            _sashLeafDepthOffsetM = _dxfPara.Leaf2WayDepthOffsetM;
                        }
                        else if (_SashLeaf._pathway == 3)
                        {
                            _sashLeafDepthOffsetM = _dxfPara.Leaf3WayDepthOffsetM;
                        }

                        // A leaf whose start x is less than its end x counts as the left leaf.
                        var _isLeft = _SashLeaf.P1M.x < _SashLeaf.EndP1M.x ? true : false;

                        if (_leafFrame != null)
                        {
                            if (_isLeft)
                            {
                                // The left leaf pushes its left side outward and keeps its right
                                // side in place.
                                CreateLeafDXF(_leafFrame.leftBar, 0, new Vector3(-_dxfPara.AddLeafFrameLengthM, 0, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                CreateLeafDXF(_leafFrame.rightBar, 180, new Vector3(0f, 0.0f, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                // Top and bottom use CreateSashLeafDXF, which adds one
                                // AddLeafFrameLengthM. Shifting by half of it to the left puts the
                                // whole extension on the left. Example: 0.02 extra with a −0.01
                                // shift.
                                CreateSashLeafDXF(_leafFrame.topBar, 270, new Vector3(-0.5f * _dxfPara.AddLeafFrameLengthM, _dxfPara.AddLeafFrameLengthM, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                CreateSashLeafDXF(_leafFrame.bottomBar, 90, new Vector3(-0.5f * _dxfPara.AddLeafFrameLengthM, -_dxfPara.AddLeafFrameLengthM, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                            }
                            else
                            {
                                // The right leaf mirrors this: the right side is pushed out and
                                // the top and bottom are shifted by half to the right.
                                CreateLeafDXF(_leafFrame.leftBar, 0, new Vector3(0, 0, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                CreateLeafDXF(_leafFrame.rightBar, 180, new Vector3(_dxfPara.AddLeafFrameLengthM, 0.0f, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                CreateSashLeafDXF(_leafFrame.topBar, 270, new Vector3(0.5f * _dxfPara.AddLeafFrameLengthM, _dxfPara.AddLeafFrameLengthM, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                CreateSashLeafDXF(_leafFrame.bottomBar, 90, new Vector3(0.5f * _dxfPara.AddLeafFrameLengthM, -_dxfPara.AddLeafFrameLengthM, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                            }

                            // The pane is placed at the pathway depth so it moves with its leaf.
                            CreateCCBaseGlass(_dxfPara, _leafFrame, _sashLeafDepthOffsetM);
                        }
                    }
                    else if (leaf._sashLeaf.TypeName == "ScreenLeaf")
                    {
                        // Screen leaves ignore pathway and position and are built like a GlassLeaf
                        // at LeafDepthOffsetM.
                        var _ScreenLeaf = leaf._sashLeaf as ScreenLeaf;
                        _leafFrame = _ScreenLeaf._frame;

                        if (_leafFrame != null)
                        {
                            // All four sides are pushed outward, and CreateLeafDXF adds extension
                            // at both ends.
                            CreateLeafDXF(_leafFrame.leftBar, 0, new Vector3(-_dxfPara.AddLeafFrameLengthM, 0, _dxfPara.LeafDepthOffsetM), _dxfPara, _leafFrame);
                            CreateLeafDXF(_leafFrame.rightBar, 180, new Vector3(_dxfPara.AddLeafFrameLengthM, 0.0f, _dxfPara.LeafDepthOffsetM), _dxfPara, _leafFrame);
                            CreateLeafDXF(_leafFrame.topBar, 270, new Vector3(0, _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafDepthOffsetM), _dxfPara, _leafFrame);
                            CreateLeafDXF(_leafFrame.bottomBar, 90, new Vector3(0.0f, -_dxfPara.AddLeafFrameLengthM, _dxfPara.LeafDepthOffsetM), _dxfPara, _leafFrame);
                            CreateCCBaseGlass(_dxfPara, _leafFrame);
                        }
                    }
                });

            }
            else
            {
                // Sashes with one element or three or more are handled here, using GlassPosId.
                _sash._sashElementList.ForEach(leaf =>
                {
                    LeafFrame _leafFrame = null;
                    if (leaf._sashLeaf.TypeName == "SashLeaf")
                    {
                        var _SashLeaf = leaf._sashLeaf as SashLeaf;
                        _leafFrame = _SashLeaf._frame;
                        float _sashLeafDepthOffsetM = 0f;
                        if (_SashLeaf._pathway == 0)
                        {
                            _sashLeafDepthOffsetM = _dxfPara.Leaf0WayDepthOffsetM;
                        }
                        else if (_SashLeaf._pathway == 1)
                        {
                            _sashLeafDepthOffsetM = _dxfPara.Leaf1WayDepthOffsetM;
                        }
                        else if (_SashLeaf._pathway == 2)
                        {
                            _sashLeafDepthOffsetM = _dxfPara.Leaf2WayDepthOffsetM;
                        }
                        else if (_SashLeaf._pathway == 3)
                        {
                            _sashLeafDepthOffsetM = _dxfPara.Leaf3WayDepthOffsetM;
                        }

                        // Position of this leaf among the sash's elements. 0 is the first and
                        // Count − 1 is the last.
                        var _glassPosId = _SashLeaf.GlassPosId;

                        if (_leafFrame != null)
                        {
                            // The first leaf extends on its left side only, the same way as the
                            // left leaf of the two-element case.
                            if (_glassPosId == 0)
                            {
                                CreateLeafDXF(_leafFrame.leftBar, 0, new Vector3(-_dxfPara.AddLeafFrameLengthM, 0, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                CreateLeafDXF(_leafFrame.rightBar, 180, new Vector3(0, 0, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                CreateSashLeafDXF(_leafFrame.topBar, 270, new Vector3(-0.5f * _dxfPara.AddLeafFrameLengthM, _dxfPara.AddLeafFrameLengthM, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                CreateSashLeafDXF(_leafFrame.bottomBar, 90, new Vector3(-0.5f * _dxfPara.AddLeafFrameLengthM, -_dxfPara.AddLeafFrameLengthM, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                            }
                            else if (_glassPosId == (_sash.Count - 1))
                            {
                                // The last leaf extends on its right side only.
                                CreateLeafDXF(_leafFrame.leftBar, 0, new Vector3(0, 0, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                CreateLeafDXF(_leafFrame.rightBar, 180, new Vector3(_dxfPara.AddLeafFrameLengthM, 0.0f, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                CreateSashLeafDXF(_leafFrame.topBar, 270, new Vector3(0.5f * _dxfPara.AddLeafFrameLengthM, _dxfPara.AddLeafFrameLengthM, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                CreateSashLeafDXF(_leafFrame.bottomBar, 90, new Vector3(0.5f * _dxfPara.AddLeafFrameLengthM, -_dxfPara.AddLeafFrameLengthM, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                            }
                            else
                            {
                                // Middle leaves get no side extension. With a single element,
                                // GlassPosId 0 takes the first branch.
                                CreateLeafDXF(_leafFrame.leftBar, 0, new Vector3(0, 0, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                CreateLeafDXF(_leafFrame.rightBar, 180, new Vector3(0, 0, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                // CreateSashLeafNullDXF adds no AddLeafFrameLengthM, so middle top
                                // and bottom profiles are just the bar length plus any join
                                // allowance.
                                CreateSashLeafNullDXF(_leafFrame.topBar, 270, new Vector3(0, _dxfPara.AddLeafFrameLengthM, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                                CreateSashLeafNullDXF(_leafFrame.bottomBar, 90, new Vector3(0, -_dxfPara.AddLeafFrameLengthM, _sashLeafDepthOffsetM), _dxfPara, _leafFrame);
                            }

                            // The pane takes the same pathway depth as the leaf's profiles.
                            CreateCCBaseGlass(_dxfPara, _leafFrame, _sashLeafDepthOffsetM);
                        }
                    }
                    else if (leaf._sashLeaf.TypeName == "ScreenLeaf")
                    {
                        var _ScreenLeaf = leaf._sashLeaf as ScreenLeaf;
                        _leafFrame = _ScreenLeaf._frame;

                        if (_leafFrame != null)
                        {
                            CreateLeafDXF(_leafFrame.leftBar, 0, new Vector3(-_dxfPara.AddLeafFrameLengthM, 0, _dxfPara.LeafDepthOffsetM), _dxfPara, _leafFrame);
                            CreateLeafDXF(_leafFrame.rightBar, 180, new Vector3(_dxfPara.AddLeafFrameLengthM, 0.0f, _dxfPara.LeafDepthOffsetM), _dxfPara, _leafFrame);
                            CreateLeafDXF(_leafFrame.topBar, 270, new Vector3(0, _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafDepthOffsetM), _dxfPara, _leafFrame);
                            CreateLeafDXF(_leafFrame.bottomBar, 90, new Vector3(0.0f, -_dxfPara.AddLeafFrameLengthM, _dxfPara.LeafDepthOffsetM), _dxfPara, _leafFrame);
                            CreateCCBaseGlass(_dxfPara, _leafFrame);
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// Builds one leaf side profile from the leaf profile file, parented to the bar. Its height is
    /// the bar length plus AddLeafFrameLengthM at both ends plus the join allowance. It is placed
    /// at the caller's offset plus a small z shift taken from the allowance scale.
    /// </summary>
    private void CreateLeafDXF(Bar _bar, float zRot, Vector3 _offset, DXFPara _dxfPara, LeafFrame _targetFrame)
    {
        // The allowance comes from the leaf frame's own join type, not the outer frame's.
        var addLengthStruct = GetLeafAddlength(_targetFrame.FrameBarJoinType, _bar._barPosition, _dxfPara);
        GameObject analyticGameObject = Instantiate(AnalyticGame_G, Vector3.zero, Quaternion.identity);
        //存进ProfileGameObject
        ProfileGameObject.Add(analyticGameObject);
        analyticGameObject.transform.SetParent(_bar.AttachObject.transform);
        DFXFileAnalytic dxfFileAnalytic = analyticGameObject.GetComponent<DFXFileAnalytic>();

        float _leafLengthM = _dxfPara.LeafWidthM;
        // Example: bar length 0.8, AddLeafFrameLengthM 0.02 and no join allowance give 0.8 + 0.04
        // = 0.84.
        float _leafHeightM = (_bar.GetBarlenghtM() + 2f * _dxfPara.AddLeafFrameLengthM + addLengthStruct._topAddLength + addLengthStruct._bottomAddLength);
        float _leafDepthM = _dxfPara.LeafDepthM;

        Vector3 _centerPtM = (Vector3)_bar.CenterPtM;
        var _FrameProStruct = new FrameProfileStruct(-0.5f * _leafLengthM, 0.5f * _leafLengthM,
                                                     -0.5f * _leafHeightM, 0.5f * _leafHeightM,
                                                     -_leafDepthM, 0,
                                                     _bar.TopOffset, _bar.BottomOffset);
        dxfFileAnalytic.LoadProfile(flodName + leafProfile, _FrameProStruct, false, true);
        // Scale 0.995 shifts z by (0.995 − 1) × 0.01 = −0.00005, and scale one gives no shift.
        analyticGameObject.transform.localPosition = Vector3.zero + _offset + new Vector3(0f, 0f, (addLengthStruct._objectScale.z - 1f) * 0.01f);
        analyticGameObject.transform.localRotation = Quaternion.Euler(0f, 0f, zRot);
        // The allowance scale is applied, so lengthened leaf sides are slightly shallower.
        analyticGameObject.transform.localScale = addLengthStruct._objectScale;
    }

    /// <summary>
    /// Same as CreateLeafDXF, but with a single AddLeafFrameLengthM in the height. It is used for
    /// sash top and bottom bars that extend on one side only.
    /// </summary>
    private void CreateSashLeafDXF(Bar _bar, float zRot, Vector3 _offset, DXFPara _dxfPara, LeafFrame _targetFrame)
    {
        var addLengthStruct = GetLeafAddlength(_targetFrame.FrameBarJoinType, _bar._barPosition, _dxfPara);
        GameObject analyticGameObject = Instantiate(AnalyticGame_G, Vector3.zero, Quaternion.identity);
        //存进ProfileGameObject
        ProfileGameObject.Add(analyticGameObject);
        analyticGameObject.transform.SetParent(_bar.AttachObject.transform);
        DFXFileAnalytic dxfFileAnalytic = analyticGameObject.GetComponent<DFXFileAnalytic>();

        float _leafLengthM = _dxfPara.LeafWidthM;
        // Example: bar length 0.8 with 0.02 gives 0.82. The caller's half-step offset decides
        // which end gets the 0.02.
        float _leafHeightM = (_bar.GetBarlenghtM() + _dxfPara.AddLeafFrameLengthM + addLengthStruct._topAddLength + addLengthStruct._bottomAddLength);
        float _leafDepthM = _dxfPara.LeafDepthM;

        Vector3 _centerPtM = (Vector3)_bar.CenterPtM;
        var _FrameProStruct = new FrameProfileStruct(-0.5f * _leafLengthM, 0.5f * _leafLengthM,
                                                     -0.5f * _leafHeightM, 0.5f * _leafHeightM,
                                                     -_leafDepthM, 0,
                                                     _bar.TopOffset, _bar.BottomOffset);
        dxfFileAnalytic.LoadProfile(flodName + leafProfile, _FrameProStruct, false, true);
        analyticGameObject.transform.localPosition = Vector3.zero + _offset + new Vector3(0f, 0f, (addLengthStruct._objectScale.z - 1f) * 0.01f);
        analyticGameObject.transform.localRotation = Quaternion.Euler(0f, 0f, zRot);
        analyticGameObject.transform.localScale = addLengthStruct._objectScale;
    }

    /// <summary>
    /// Same as CreateLeafDXF with no AddLeafFrameLengthM in the height. It is used for the top and
    /// bottom of middle sash leaves.
    /// </summary>
    private void CreateSashLeafNullDXF(Bar _bar, float zRot, Vector3 _offset, DXFPara _dxfPara, LeafFrame _targetFrame)
    {
        var addLengthStruct = GetLeafAddlength(_targetFrame.FrameBarJoinType, _bar._barPosition, _dxfPara);
        GameObject analyticGameObject = Instantiate(AnalyticGame_G, Vector3.zero, Quaternion.identity);
        //存进ProfileGameObject
        ProfileGameObject.Add(analyticGameObject);
        analyticGameObject.transform.SetParent(_bar.AttachObject.transform);
        DFXFileAnalytic dxfFileAnalytic = analyticGameObject.GetComponent<DFXFileAnalytic>();

        float _leafLengthM = _dxfPara.LeafWidthM;
        // Only the bar length and the join allowance make up the height.
        float _leafHeightM = (_bar.GetBarlenghtM() + addLengthStruct._topAddLength + addLengthStruct._bottomAddLength);
        float _leafDepthM = _dxfPara.LeafDepthM;

        Vector3 _centerPtM = (Vector3)_bar.CenterPtM;
        var _FrameProStruct = new FrameProfileStruct(-0.5f * _leafLengthM, 0.5f * _leafLengthM,
                                                     -0.5f * _leafHeightM, 0.5f * _leafHeightM,
                                                     -_leafDepthM, 0,
                                                     _bar.TopOffset, _bar.BottomOffset);
        dxfFileAnalytic.LoadProfile(flodName + leafProfile, _FrameProStruct, false, true);
        analyticGameObject.transform.localPosition = Vector3.zero + _offset + new Vector3(0f, 0f, (addLengthStruct._objectScale.z - 1f) * 0.01f);
        analyticGameObject.transform.localRotation = Quaternion.Euler(0f, 0f, zRot);
        analyticGameObject.transform.localScale = addLengthStruct._objectScale;
    }

    /// <summary>
    /// Join allowance for leaf sides. Straight45 gives nothing. StraightH lengthens left and right
    /// bars at both ends by AddLeafLengthM. HStraight does the same for top and bottom bars.
    /// Whenever length is added, the z scale is 0.995.
    /// </summary>
    private AddLengthStruct GetLeafAddlength(BarJoinType barJoinType, BarPosition barPos, DXFPara dxfPara)
    {
        AddLengthStruct addLengthStruct = new AddLengthStruct(0f, 0f);

        // No allowance and scale one, as returned by the constructor.
        if (barJoinType == BarJoinType.Straight45)
        {
        }
        else if (barJoinType == BarJoinType.StraightH)
        {
            // Example: AddLeafLengthM 0.01 adds 0.01 at each end of a left bar, 0.02 in all.
            if (barPos == BarPosition.Left || barPos == BarPosition.Right)
            {
                addLengthStruct._topAddLength = dxfPara.AddLeafLengthM;
                addLengthStruct._bottomAddLength = dxfPara.AddLeafLengthM;
                addLengthStruct._objectScale = objectScale1;
            }
        }
        else if (barJoinType == BarJoinType.HStraight)
        {
            // Any other position, or any join type not listed, falls through with zero allowance.
            if (barPos == BarPosition.Top || barPos == BarPosition.Bottom)
            {
                addLengthStruct._topAddLength = dxfPara.AddLeafLengthM;
                addLengthStruct._bottomAddLength = dxfPara.AddLeafLengthM;
                addLengthStruct._objectScale = objectScale1;
            }
        }

        return addLengthStruct;
    }

    /// <summary>
    /// Join bar profile from the mullion file. The box runs from y = 0 to the bar's profile length
    /// rather than being centred, and has zero end offsets. It is parented to this component at
    /// CenterPtM3.
    /// </summary>
    private void CreateJoinBarDXF(JoinBar x, DXFPara dxfParameter, float zRot = 0f)
    {
        GameObject analyticGameObject = Instantiate(AnalyticGame_G, Vector3.zero, Quaternion.identity);
        analyticGameObject.transform.SetParent(transform);
        analyticGameObject.name = "DXF_" + x.AttachObject.name;
        DFXFileAnalytic dxfFileAnalytic = analyticGameObject.GetComponent<DFXFileAnalytic>();

        float _mullionLengthM = dxfParameter.MullionWidthM;
        float _mullionHeightM = x.ProfileLengthLeft;
        float _mullionDepthM = dxfParameter.MullionDepthM;

        // The y range starts at 0, so the profile grows from the object's origin in one direction.
        var _FrameProStruct = new FrameProfileStruct(-0.5f * _mullionLengthM, 0.5f * _mullionLengthM,
                                                     0f, _mullionHeightM,
                                                     -_mullionDepthM, 0,
                                                     0f, 0f);
        dxfFileAnalytic.LoadProfile(flodName + mullionProfile, _FrameProStruct, false, true);
        // The join bar's centre point is read relative to this component's transform.
        analyticGameObject.transform.localPosition = x.CenterPtM3;
        analyticGameObject.transform.localRotation = Quaternion.Euler(0f, 0f, zRot);
        ProfileGameObject.Add(analyticGameObject);
    }

    /// <summary>
    /// Makes a glass slab for one Glass item. A GlassDXF instance is placed at the local origin of
    /// the glass object's parent, and its mesh comes from GetMeshFilter. A MeshCollider is added if
    /// the prefab lacks one.
    /// </summary>
    private void CreateGlass(DXFPara _dxfPara, Glass _targetGlass)
    {
        GameObject glassGameObject = (GameObject)Instantiate(_glassDxfPrefab, Vector3.zero, Quaternion.identity);
        // Parenting to the glass object's parent, not the glass itself, means the mesh vertices
        // must be in that parent's space. GetMeshFilter adds PosOffset3M to the vertices for this
        // reason.
        glassGameObject.transform.SetParent(_targetGlass.AttachObject.transform.parent.transform);
        glassGameObject.transform.localPosition = Vector3.zero;
        glassGameObject.transform.localRotation = Quaternion.identity;
        ProfileGameObject.Add(glassGameObject);

        // A new Mesh is built on each call.
        Mesh _glassMesh = GetMeshFilter(_dxfPara, _targetGlass);

        MeshFilter _glassMeshFilter = glassGameObject.GetComponent<MeshFilter>();
        _glassMeshFilter.mesh = _glassMesh;

        // The prefab's own collider is kept if it already has one.
        var _collider = glassGameObject.GetComponent<MeshCollider>();
        if (_collider == null)
        {
            _collider = glassGameObject.AddComponent<MeshCollider>();
        }
    }

    /// <summary>
    /// Builds a glass mesh whose shape depends on the vertex count. With four vertices, or no
    /// VertexArray, it makes a full box with each edge pushed outward by AddGlassFrameLengthM. With
    /// eight, a front and back slab with one corner cut. Any other count gives front and back slabs
    /// from the raw vertices. Depth always runs from GlassDepthOffsetM − GlassDepthM to
    /// GlassDepthOffsetM.
    /// </summary>
    private Mesh GetMeshFilter(DXFPara _dxfPara, Glass _targetGlass)
    {
        Mesh mesh = new Mesh();

        // Distance each edge is pushed outward before the corners are recomputed.
        float _GlassAddLength = _dxfPara.AddGlassFrameLengthM;

        // A null VertexArray falls through to the last branch, which builds the same four-corner
        // box from Vertices.
        if (_targetGlass.VertexArray != null)
        {
            // Four corners: 0 bottom-left, 1 top-left, 2 bottom-right, 3 top-right, as the offsets
            // below assume.
            if (_targetGlass.VertexArray.Count == 4)   //顶点数量是4
            {
                // Six faces × two triangles × three indices = 36.
                int numTris = 36;
                Vector3[] vertices = new Vector3[24];
                Vector3[] Normals = new Vector3[24];
                int[] triangles = new int[numTris];
                Vector2[] UVS = new Vector2[24];
                //三角形索引值的计算
                int _count = 0;
                int tmpInt = 0;
                while (_count < numTris)
                {
                    triangles[_count] = tmpInt;
                    triangles[_count + 1] = tmpInt + 1;
                    triangles[_count + 2] = tmpInt + 2;
                    triangles[_count + 3] = tmpInt + 3;
                    triangles[_count + 4] = tmpInt + 2;
                    triangles[_count + 5] = tmpInt + 1;
                    _count += 6;
                    tmpInt += 4;
                }

                // Only the front and back faces get UVs, each covering the texture once. Entries 8
                // to 23 stay at (0,0).
                UVS[0] = new Vector2(0f, 0f);
                UVS[1] = new Vector2(0f, 1f);
                UVS[2] = new Vector2(1f, 0f);
                UVS[3] = new Vector2(1f, 1f);

                UVS[4] = new Vector2(0f, 0f);
                UVS[5] = new Vector2(0f, 1f);
                UVS[6] = new Vector2(1f, 0f);
                UVS[7] = new Vector2(1f, 1f);

                // Each edge's two end points are moved along its outward direction: left edge
                // (0–1) by −x, top (1–3) by +y, right (2–3) by +x, bottom (0–2) by −y.
                var _v0 = (Vector2)(_targetGlass.Vertices[0] + _targetGlass.PosOffset3M + new Vector3(-_GlassAddLength, 0, 0));
                var _v1 = (Vector2)(_targetGlass.Vertices[1] + _targetGlass.PosOffset3M + new Vector3(-_GlassAddLength, 0, 0));
                var _v2 = (Vector2)(_targetGlass.Vertices[1] + _targetGlass.PosOffset3M + new Vector3(0, _GlassAddLength, 0));
                var _v3 = (Vector2)(_targetGlass.Vertices[3] + _targetGlass.PosOffset3M + new Vector3(0, _GlassAddLength, 0));
                var _v4 = (Vector2)(_targetGlass.Vertices[2] + _targetGlass.PosOffset3M + new Vector3(_GlassAddLength, 0, 0));
                var _v5 = (Vector2)(_targetGlass.Vertices[3] + _targetGlass.PosOffset3M + new Vector3(_GlassAddLength, 0, 0));
                var _v6 = (Vector2)(_targetGlass.Vertices[0] + _targetGlass.PosOffset3M + new Vector3(0, -_GlassAddLength, 0));
                var _v7 = (Vector2)(_targetGlass.Vertices[2] + _targetGlass.PosOffset3M + new Vector3(0, -_GlassAddLength, 0));

                // New corners are the intersections of adjacent shifted edges. For a 2 × 1
                // rectangle at the origin with 0.01 they are (−0.01,−0.01), (−0.01,1.01),
                // (2.01,−0.01) and (2.01,1.01). A skewed quad keeps its edges parallel to the
                // originals.
                var _v8 = VirtualCCHelper.GetIntersection(_v0, _v1, _v6, _v7);
                var _v9 = VirtualCCHelper.GetIntersection(_v0, _v1, _v2, _v3);
                var _v10 = VirtualCCHelper.GetIntersection(_v4, _v5, _v6, _v7);
                var _v11 = VirtualCCHelper.GetIntersection(_v4, _v5, _v2, _v3);

                // Vertices 0 to 3 form the deeper face at GlassDepthOffsetM − GlassDepthM, with a
                // back-facing normal.
                vertices[0] = new Vector3(_v8.x, _v8.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);
                vertices[1] = new Vector3(_v9.x, _v9.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);
                vertices[2] = new Vector3(_v10.x, _v10.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);
                vertices[3] = new Vector3(_v11.x, _v11.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);

                // Vertices 4 to 7 form the face at GlassDepthOffsetM, listed right side first so
                // the shared index pattern winds it the opposite way.
                vertices[4] = new Vector3(_v10.x, _v10.y, _dxfPara.GlassDepthOffsetM);
                vertices[5] = new Vector3(_v11.x, _v11.y, _dxfPara.GlassDepthOffsetM);
                vertices[6] = new Vector3(_v8.x, _v8.y, _dxfPara.GlassDepthOffsetM);
                vertices[7] = new Vector3(_v9.x, _v9.y, _dxfPara.GlassDepthOffsetM);

                // The side, top and bottom faces reuse the eight corner positions, in the same
                // face layout as the wall boxes.
                vertices[8] = vertices[6];
                vertices[9] = vertices[7];
                vertices[10] = vertices[0];
                vertices[11] = vertices[1];

                vertices[12] = vertices[2];
                vertices[13] = vertices[3];
                vertices[14] = vertices[4];
                vertices[15] = vertices[5];

                vertices[16] = vertices[1];
                vertices[17] = vertices[7];
                vertices[18] = vertices[3];
                vertices[19] = vertices[5];

                vertices[20] = vertices[2];
                vertices[21] = vertices[4];
                vertices[22] = vertices[0];
                vertices[23] = vertices[6];

                Normals[0] = Vector3.back;
                Normals[1] = Vector3.back;
                Normals[2] = Vector3.back;
                Normals[3] = Vector3.back;

                Normals[4] = Vector3.forward;
                Normals[5] = Vector3.forward;
                Normals[6] = Vector3.forward;
                Normals[7] = Vector3.forward;

                Normals[8] = Vector3.left;
                Normals[9] = Vector3.left;
                Normals[10] = Vector3.left;
                Normals[11] = Vector3.left;

                Normals[12] = Vector3.right;
                Normals[13] = Vector3.right;
                Normals[14] = Vector3.right;
                Normals[15] = Vector3.right;

                Normals[16] = Vector3.up;
                Normals[17] = Vector3.up;
                Normals[18] = Vector3.up;
                Normals[19] = Vector3.up;

                Normals[20] = Vector3.down;
                Normals[21] = Vector3.down;
                Normals[22] = Vector3.down;
                Normals[23] = Vector3.down;



                // Normals are set explicitly, so the mesh does not need RecalculateNormals.
                mesh.vertices = vertices;
                mesh.normals = Normals;
                mesh.triangles = triangles;
                mesh.uv = UVS;
            }
            else if (_targetGlass.VertexArray.Count == 8)   //有一个顶点被删除的4点梯形，顶点数量是8
            {
                // Two faces, each made of two quads: 16 vertices and 24 indices, with no side
                // faces and no UVs.
                int numTris = 24;
                Vector3[] vertices = new Vector3[16];
                Vector3[] Normals = new Vector3[16];
                int[] triangles = new int[numTris];
                //三角形索引值的计算
                int _count = 0;
                int tmpInt = 0;
                while (_count < numTris)
                {
                    triangles[_count] = tmpInt;
                    triangles[_count + 1] = tmpInt + 1;
                    triangles[_count + 2] = tmpInt + 2;
                    triangles[_count + 3] = tmpInt + 3;
                    triangles[_count + 4] = tmpInt + 2;
                    triangles[_count + 5] = tmpInt + 1;
                    _count += 6;
                    tmpInt += 4;
                }

                // The edge shifts follow the same rules as the four-vertex case, using vertices 0,
                // 1, 2, 3, 6 and 7 of the eight.
                var _v0 = (Vector2)(_targetGlass.Vertices[0] + _targetGlass.PosOffset3M + new Vector3(-_GlassAddLength, 0, 0));
                var _v1 = (Vector2)(_targetGlass.Vertices[1] + _targetGlass.PosOffset3M + new Vector3(-_GlassAddLength, 0, 0));

                var _v2 = (Vector2)(_targetGlass.Vertices[1] + _targetGlass.PosOffset3M + new Vector3(0, _GlassAddLength, 0));
                var _v3 = (Vector2)(_targetGlass.Vertices[3] + _targetGlass.PosOffset3M + new Vector3(0, _GlassAddLength, 0));

                _v3 = (Vector2)(_targetGlass.Vertices[3] + _targetGlass.PosOffset3M + new Vector3(0, _GlassAddLength, 0));
                // The upper right edge runs from vertex 3 to vertex 7, moved up like the top edge.
                var _v4 = (Vector2)(_targetGlass.Vertices[7] + _targetGlass.PosOffset3M + new Vector3(0, _GlassAddLength, 0));

                var _v5 = (Vector2)(_targetGlass.Vertices[6] + _targetGlass.PosOffset3M + new Vector3(_GlassAddLength, 0, 0));
                var _v6 = (Vector2)(_targetGlass.Vertices[7] + _targetGlass.PosOffset3M + new Vector3(_GlassAddLength, 0, 0));

                var _v7 = (Vector2)(_targetGlass.Vertices[0] + _targetGlass.PosOffset3M + new Vector3(0, -_GlassAddLength, 0));
                var _v8 = (Vector2)(_targetGlass.Vertices[6] + _targetGlass.PosOffset3M + new Vector3(0, -_GlassAddLength, 0));
                var _v9 = (Vector2)(_targetGlass.Vertices[2] + _targetGlass.PosOffset3M + new Vector3(0, -_GlassAddLength, 0));

                // The corners that can be recomputed are found by intersecting shifted edges, as
                // in the four-vertex case.
                var _v10 = VirtualCCHelper.GetIntersection(_v0, _v1, _v7, _v8);
                var _v11 = VirtualCCHelper.GetIntersection(_v0, _v1, _v2, _v3);
                var _v13 = VirtualCCHelper.GetIntersection(_v5, _v6, _v7, _v8);
                var _v14 = VirtualCCHelper.GetIntersection(_v5, _v6, _v3, _v4);
                // The corner between the two upper edges, and the point taken from vertex 2, are
                // used as offset but not intersected.
                var _v15 = _v3;
                var _v16 = _v9;

                // Each face is split into two quads that share the _v15 and _v16 edge. Vertices 0
                // to 7 lie at the deeper z and 8 to 15 at the front z.
                vertices[0] = new Vector3(_v10.x, _v10.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);
                vertices[1] = new Vector3(_v11.x, _v11.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);
                vertices[2] = new Vector3(_v16.x, _v16.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);
                vertices[3] = new Vector3(_v15.x, _v15.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);

                vertices[4] = new Vector3(_v16.x, _v16.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);
                vertices[5] = new Vector3(_v15.x, _v15.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);
                vertices[6] = new Vector3(_v13.x, _v13.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);
                vertices[7] = new Vector3(_v14.x, _v14.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);

                // The front-depth quads repeat the same corner points in a different order.
                vertices[8] = new Vector3(_v13.x, _v13.y, _dxfPara.GlassDepthOffsetM);
                vertices[9] = new Vector3(_v14.x, _v14.y, _dxfPara.GlassDepthOffsetM);
                vertices[10] = new Vector3(_v16.x, _v16.y, _dxfPara.GlassDepthOffsetM);
                vertices[11] = new Vector3(_v15.x, _v15.y, _dxfPara.GlassDepthOffsetM);

                vertices[12] = new Vector3(_v16.x, _v16.y, _dxfPara.GlassDepthOffsetM);
                vertices[13] = new Vector3(_v15.x, _v15.y, _dxfPara.GlassDepthOffsetM);
                vertices[14] = new Vector3(_v10.x, _v10.y, _dxfPara.GlassDepthOffsetM);
                vertices[15] = new Vector3(_v11.x, _v11.y, _dxfPara.GlassDepthOffsetM);

                // Vertices 0 to 7 face back and 8 to 15 face forward, matching the two depth
                // layers.
                for (int i = 0; i < 8; i++)
                {
                    Normals[i] = Vector3.back;
                }
                for (int i = 8; i < 16; i++)
                {
                    Normals[i] = Vector3.forward;
                }

                mesh.vertices = vertices;
                mesh.normals = Normals;
                mesh.triangles = triangles;
            }
            else  //工商自由扇的轮廓DXF
            {
                // n outline vertices give 2n mesh vertices: the first n at the deeper z, the next
                // n at the front z.
                Vector3[] vertices = new Vector3[_targetGlass.VertexArray.Count * 2];
                Vector3[] Normals = new Vector3[_targetGlass.VertexArray.Count * 2];

                // Indices are n / 4 × 12 with integer division. Example: n = 12 gives 36, 18 for
                // the deeper layer and 18 for the front layer.
                int[] triangles = new int[_targetGlass.VertexArray.Count / 4 * 2 * 3 * 2];
                int _count = 0;
                int tmpInt = 0;
                _count = 0;
                tmpInt = 0;
                // Deeper layer: each group of four consecutive vertices becomes two triangles with
                // the usual pattern.
                while (_count < _targetGlass.VertexArray.Count / 4 * 2 * 3)
                {
                    triangles[_count] = tmpInt;
                    triangles[_count + 1] = tmpInt + 1;
                    triangles[_count + 2] = tmpInt + 2;
                    triangles[_count + 3] = tmpInt + 3;
                    triangles[_count + 4] = tmpInt + 2;
                    triangles[_count + 5] = tmpInt + 1;
                    _count += 6;
                    tmpInt += 4;
                }
                // Front layer: the same groups with the opposite winding (1,0,2 and 2,3,1), so
                // these faces point the other way. tmpInt carries on from n.
                while (_count < triangles.Length)
                {
                    triangles[_count] = tmpInt + 1;
                    triangles[_count + 1] = tmpInt;
                    triangles[_count + 2] = tmpInt + 2;
                    triangles[_count + 3] = tmpInt + 2;
                    triangles[_count + 4] = tmpInt + 3;
                    triangles[_count + 5] = tmpInt + 1;
                    _count += 6;
                    tmpInt += 4;
                }

                _count = 0;
                // Deeper-layer positions are the outline plus PosOffset3M. The outline's own z is
                // replaced by the depth value.
                for (; _count < _targetGlass.VertexArray.Count; _count++)
                {
                    vertices[_count] = new Vector3((_targetGlass.Vertices[_count] + _targetGlass.PosOffset3M).x, (_targetGlass.Vertices[_count] + _targetGlass.PosOffset3M).y, 0)
                                    + new Vector3(0f, 0f, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);
                }
                _count = 0;
                // The front layer repeats the outline at GlassDepthOffsetM, stored after the first
                // n entries.
                for (; _count < _targetGlass.VertexArray.Count; _count++)
                {
                    vertices[_targetGlass.VertexArray.Count + _count] = new Vector3((_targetGlass.Vertices[_count] + _targetGlass.PosOffset3M).x, (_targetGlass.Vertices[_count] + _targetGlass.PosOffset3M).y, 0)
                                    + new Vector3(0f, 0f, _dxfPara.GlassDepthOffsetM);
                }
                // Normals split the same way as the vertices: back for the first n, forward for
                // the rest.
                for (int i = 0; i < _targetGlass.VertexArray.Count; i++)
                {
                    Normals[i] = Vector3.back;
                }
                for (int i = _targetGlass.VertexArray.Count; i < Normals.Length; i++)
                {
                    Normals[i] = Vector3.forward;
                }

                mesh.vertices = vertices;
                mesh.normals = Normals;
                mesh.triangles = triangles;
            }
        }
        else
        {
            // Without a VertexArray the glass is built exactly as in the four-vertex branch, from
            // Vertices 0 to 3.
            int numTris = 36;
            Vector3[] vertices = new Vector3[24];
            Vector3[] Normals = new Vector3[24];
            int[] triangles = new int[numTris];
            Vector2[] UVS = new Vector2[24];
            //三角形索引值的计算
            int _count = 0;
            int tmpInt = 0;
            while (_count < numTris)
            {
                triangles[_count] = tmpInt;
                triangles[_count + 1] = tmpInt + 1;
                triangles[_count + 2] = tmpInt + 2;
                triangles[_count + 3] = tmpInt + 3;
                triangles[_count + 4] = tmpInt + 2;
                triangles[_count + 5] = tmpInt + 1;
                _count += 6;
                tmpInt += 4;
            }

            UVS[0] = new Vector2(0f, 0f);
            UVS[1] = new Vector2(0f, 1f);
            UVS[2] = new Vector2(1f, 0f);
            UVS[3] = new Vector2(1f, 1f);

            UVS[4] = new Vector2(0f, 0f);
            UVS[5] = new Vector2(0f, 1f);
            UVS[6] = new Vector2(1f, 0f);
            UVS[7] = new Vector2(1f, 1f);

            // Same outward edge shifts and corner intersections as the four-vertex branch.
            var _v0 = (Vector2)(_targetGlass.Vertices[0] + _targetGlass.PosOffset3M + new Vector3(-_GlassAddLength, 0, 0));
            var _v1 = (Vector2)(_targetGlass.Vertices[1] + _targetGlass.PosOffset3M + new Vector3(-_GlassAddLength, 0, 0));
            var _v2 = (Vector2)(_targetGlass.Vertices[1] + _targetGlass.PosOffset3M + new Vector3(0, _GlassAddLength, 0));
            var _v3 = (Vector2)(_targetGlass.Vertices[3] + _targetGlass.PosOffset3M + new Vector3(0, _GlassAddLength, 0));
            var _v4 = (Vector2)(_targetGlass.Vertices[2] + _targetGlass.PosOffset3M + new Vector3(_GlassAddLength, 0, 0));
            var _v5 = (Vector2)(_targetGlass.Vertices[3] + _targetGlass.PosOffset3M + new Vector3(_GlassAddLength, 0, 0));
            var _v6 = (Vector2)(_targetGlass.Vertices[0] + _targetGlass.PosOffset3M + new Vector3(0, -_GlassAddLength, 0));
            var _v7 = (Vector2)(_targetGlass.Vertices[2] + _targetGlass.PosOffset3M + new Vector3(0, -_GlassAddLength, 0));

            var _v8 = VirtualCCHelper.GetIntersection(_v0, _v1, _v6, _v7);
            var _v9 = VirtualCCHelper.GetIntersection(_v0, _v1, _v2, _v3);
            var _v10 = VirtualCCHelper.GetIntersection(_v4, _v5, _v6, _v7);
            var _v11 = VirtualCCHelper.GetIntersection(_v4, _v5, _v2, _v3);

            vertices[0] = new Vector3(_v8.x, _v8.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);
            vertices[1] = new Vector3(_v9.x, _v9.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);
            vertices[2] = new Vector3(_v10.x, _v10.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);
            vertices[3] = new Vector3(_v11.x, _v11.y, _dxfPara.GlassDepthOffsetM - _dxfPara.GlassDepthM);

            vertices[4] = new Vector3(_v10.x, _v10.y, _dxfPara.GlassDepthOffsetM);
            vertices[5] = new Vector3(_v11.x, _v11.y, _dxfPara.GlassDepthOffsetM);
            vertices[6] = new Vector3(_v8.x, _v8.y, _dxfPara.GlassDepthOffsetM);
            vertices[7] = new Vector3(_v9.x, _v9.y, _dxfPara.GlassDepthOffsetM);

            vertices[8] = vertices[6];
            vertices[9] = vertices[7];
            vertices[10] = vertices[0];
            vertices[11] = vertices[1];

            vertices[12] = vertices[2];
            vertices[13] = vertices[3];
            vertices[14] = vertices[4];
            vertices[15] = vertices[5];

            vertices[16] = vertices[1];
            vertices[17] = vertices[7];
            vertices[18] = vertices[3];
            vertices[19] = vertices[5];

            vertices[20] = vertices[2];
            vertices[21] = vertices[4];
            vertices[22] = vertices[0];
            vertices[23] = vertices[6];

            Normals[0] = Vector3.back;
            Normals[1] = Vector3.back;
            Normals[2] = Vector3.back;
            Normals[3] = Vector3.back;

            Normals[4] = Vector3.forward;
            Normals[5] = Vector3.forward;
            Normals[6] = Vector3.forward;
            Normals[7] = Vector3.forward;

            Normals[8] = Vector3.left;
            Normals[9] = Vector3.left;
            Normals[10] = Vector3.left;
            Normals[11] = Vector3.left;

            Normals[12] = Vector3.right;
            Normals[13] = Vector3.right;
            Normals[14] = Vector3.right;
            Normals[15] = Vector3.right;

            Normals[16] = Vector3.up;
            Normals[17] = Vector3.up;
            Normals[18] = Vector3.up;
            Normals[19] = Vector3.up;

            Normals[20] = Vector3.down;
            Normals[21] = Vector3.down;
            Normals[22] = Vector3.down;
            Normals[23] = Vector3.down;

            // This branch sets UVs like the four-vertex branch, while the eight-vertex and outline
            // branches leave them unset.
            mesh.vertices = vertices;
            mesh.normals = Normals;
            mesh.triangles = triangles;
            mesh.uv = UVS;
        }
        return mesh;
    }

    /// <summary>
    /// Builds a rectangular glass box in a leaf frame's local space, inset from the frame's edges
    /// by LeafWidthM − AddGlassLeafLengthM − AddLeafFrameLengthM, at depth LeafDepthOffsetM +
    /// GlassLeafDepthOffsetM.
    /// </summary>
    private void CreateCCBaseGlass(DXFPara _dxfPara, LeafFrame _targetFrame)
    {
        GameObject glassGameObject = (GameObject)Instantiate(_glassDxfPrefab, Vector3.zero, Quaternion.identity);
        // Parented to the leaf frame object at local zero, so the coordinates below are relative
        // to the frame's corner.
        glassGameObject.transform.SetParent(_targetFrame.AttachObject.transform);
        glassGameObject.transform.localPosition = Vector3.zero;
        glassGameObject.transform.localRotation = Quaternion.identity;
        ProfileGameObject.Add(glassGameObject);

        int numTris = 36;
        Vector3[] vertices = new Vector3[24];
        Vector3[] Normals = new Vector3[24];
        int[] triangles = new int[numTris];
        //三角形索引值的计算
        int _count = 0;
        int tmpInt = 0;
        while (_count < numTris)
        {
            triangles[_count] = tmpInt;
            triangles[_count + 1] = tmpInt + 1;
            triangles[_count + 2] = tmpInt + 2;
            triangles[_count + 3] = tmpInt + 3;
            triangles[_count + 4] = tmpInt + 2;
            triangles[_count + 5] = tmpInt + 1;
            _count += 6;
            tmpInt += 4;
        }

        // Extra glass length reaching into the leaf profile. It makes the pane overlap the leaf
        // sides by this much.
        float _ValueAdd = _dxfPara.AddGlassLeafLengthM;

        // Example: LeafWidthM 0.06, AddGlassLeafLengthM 0.01 and AddLeafFrameLengthM 0.02 give an
        // inset of 0.03. A frame 0.8 wide then has glass from x = 0.03 to 0.77, and the same inset
        // applies to y with HeightM.
        vertices[0] = new Vector3(_dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafDepthOffsetM + _dxfPara.GlassLeafDepthOffsetM - _dxfPara.GlassLeafDepthM);
        vertices[1] = new Vector3(_dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, _targetFrame.HeightM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafDepthOffsetM + _dxfPara.GlassLeafDepthOffsetM - _dxfPara.GlassLeafDepthM);
        vertices[2] = new Vector3(_targetFrame.WidthM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafDepthOffsetM + _dxfPara.GlassLeafDepthOffsetM - _dxfPara.GlassLeafDepthM);
        vertices[3] = new Vector3(_targetFrame.WidthM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, _targetFrame.HeightM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafDepthOffsetM + _dxfPara.GlassLeafDepthOffsetM - _dxfPara.GlassLeafDepthM);

        // The front face sits at LeafDepthOffsetM + GlassLeafDepthOffsetM and the back face
        // GlassLeafDepthM deeper.
        vertices[4] = new Vector3(_targetFrame.WidthM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafDepthOffsetM + _dxfPara.GlassLeafDepthOffsetM);
        vertices[5] = new Vector3(_targetFrame.WidthM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, _targetFrame.HeightM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafDepthOffsetM + _dxfPara.GlassLeafDepthOffsetM);
        vertices[6] = new Vector3(_dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafDepthOffsetM + _dxfPara.GlassLeafDepthOffsetM);
        vertices[7] = new Vector3(_dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, _targetFrame.HeightM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafDepthOffsetM + _dxfPara.GlassLeafDepthOffsetM);

        vertices[8] = vertices[6];
        vertices[9] = vertices[7];
        vertices[10] = vertices[0];
        vertices[11] = vertices[1];

        vertices[12] = vertices[2];
        vertices[13] = vertices[3];
        vertices[14] = vertices[4];
        vertices[15] = vertices[5];

        vertices[16] = vertices[1];
        vertices[17] = vertices[7];
        vertices[18] = vertices[3];
        vertices[19] = vertices[5];

        vertices[20] = vertices[2];
        vertices[21] = vertices[4];
        vertices[22] = vertices[0];
        vertices[23] = vertices[6];

        Normals[0] = Vector3.back;
        Normals[1] = Vector3.back;
        Normals[2] = Vector3.back;
        Normals[3] = Vector3.back;

        Normals[4] = Vector3.forward;
        Normals[5] = Vector3.forward;
        Normals[6] = Vector3.forward;
        Normals[7] = Vector3.forward;

        Normals[8] = Vector3.left;
        Normals[9] = Vector3.left;
        Normals[10] = Vector3.left;
        Normals[11] = Vector3.left;

        Normals[12] = Vector3.right;
        Normals[13] = Vector3.right;
        Normals[14] = Vector3.right;
        Normals[15] = Vector3.right;

        Normals[16] = Vector3.up;
        Normals[17] = Vector3.up;
        Normals[18] = Vector3.up;
        Normals[19] = Vector3.up;

        Normals[20] = Vector3.down;
        Normals[21] = Vector3.down;
        Normals[22] = Vector3.down;
        Normals[23] = Vector3.down;

        // Only vertices, normals and triangles are set. This glass mesh has no UVs.
        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.normals = Normals;
        mesh.triangles = triangles;

        MeshFilter _glassMeshFilter = glassGameObject.GetComponent<MeshFilter>();
        _glassMeshFilter.mesh = mesh;

        // Same collider handling as CreateGlass.
        var _collider = glassGameObject.GetComponent<MeshCollider>();
        if (_collider == null)
        {
            _collider = glassGameObject.AddComponent<MeshCollider>();
        }
    }

    /// <summary>
    /// Same pane as the overload above, except that currentLeafOffset replaces LeafDepthOffsetM.
    /// Sash leaves pass their pathway depth so each pane stays with its leaf.
    /// </summary>
    private void CreateCCBaseGlass(DXFPara _dxfPara, LeafFrame _targetFrame, float currentLeafOffset)
    {
        GameObject glassGameObject = (GameObject)Instantiate(_glassDxfPrefab, Vector3.zero, Quaternion.identity);
        glassGameObject.transform.SetParent(_targetFrame.AttachObject.transform);
        glassGameObject.transform.localPosition = Vector3.zero;
        glassGameObject.transform.localRotation = Quaternion.identity;
        ProfileGameObject.Add(glassGameObject);

        int numTris = 36;
        Vector3[] vertices = new Vector3[24];
        Vector3[] Normals = new Vector3[24];
        int[] triangles = new int[numTris];
        //三角形索引值的计算
        int _count = 0;
        int tmpInt = 0;
        while (_count < numTris)
        {
            triangles[_count] = tmpInt;
            triangles[_count + 1] = tmpInt + 1;
            triangles[_count + 2] = tmpInt + 2;
            triangles[_count + 3] = tmpInt + 3;
            triangles[_count + 4] = tmpInt + 2;
            triangles[_count + 5] = tmpInt + 1;
            _count += 6;
            tmpInt += 4;
        }

        float _ValueAdd = _dxfPara.AddGlassLeafLengthM;

        // Only z differs from the other overload. The inset from the frame edges is the same.
        vertices[0] = new Vector3(_dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, currentLeafOffset + _dxfPara.GlassLeafDepthOffsetM - _dxfPara.GlassLeafDepthM);
        vertices[1] = new Vector3(_dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, _targetFrame.HeightM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, currentLeafOffset + _dxfPara.GlassLeafDepthOffsetM - _dxfPara.GlassLeafDepthM);
        vertices[2] = new Vector3(_targetFrame.WidthM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, currentLeafOffset + _dxfPara.GlassLeafDepthOffsetM - _dxfPara.GlassLeafDepthM);
        vertices[3] = new Vector3(_targetFrame.WidthM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, _targetFrame.HeightM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, currentLeafOffset + _dxfPara.GlassLeafDepthOffsetM - _dxfPara.GlassLeafDepthM);

        vertices[4] = new Vector3(_targetFrame.WidthM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, currentLeafOffset + _dxfPara.GlassLeafDepthOffsetM);
        vertices[5] = new Vector3(_targetFrame.WidthM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, _targetFrame.HeightM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, currentLeafOffset + _dxfPara.GlassLeafDepthOffsetM);
        vertices[6] = new Vector3(_dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, _dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, currentLeafOffset + _dxfPara.GlassLeafDepthOffsetM);
        vertices[7] = new Vector3(_dxfPara.LeafWidthM - _ValueAdd - _dxfPara.AddLeafFrameLengthM, _targetFrame.HeightM - _dxfPara.LeafWidthM + _ValueAdd + _dxfPara.AddLeafFrameLengthM, currentLeafOffset + _dxfPara.GlassLeafDepthOffsetM);

        vertices[8] = vertices[6];
        vertices[9] = vertices[7];
        vertices[10] = vertices[0];
        vertices[11] = vertices[1];

        vertices[12] = vertices[2];
        vertices[13] = vertices[3];
        vertices[14] = vertices[4];
        vertices[15] = vertices[5];

        vertices[16] = vertices[1];
        vertices[17] = vertices[7];
        vertices[18] = vertices[3];
        vertices[19] = vertices[5];

        vertices[20] = vertices[2];
        vertices[21] = vertices[4];
        vertices[22] = vertices[0];
        vertices[23] = vertices[6];

        Normals[0] = Vector3.back;
        Normals[1] = Vector3.back;
        Normals[2] = Vector3.back;
        Normals[3] = Vector3.back;

        Normals[4] = Vector3.forward;
        Normals[5] = Vector3.forward;
        Normals[6] = Vector3.forward;
        Normals[7] = Vector3.forward;

        Normals[8] = Vector3.left;
        Normals[9] = Vector3.left;
        Normals[10] = Vector3.left;
        Normals[11] = Vector3.left;

        Normals[12] = Vector3.right;
        Normals[13] = Vector3.right;
        Normals[14] = Vector3.right;
        Normals[15] = Vector3.right;

        Normals[16] = Vector3.up;
        Normals[17] = Vector3.up;
        Normals[18] = Vector3.up;
        Normals[19] = Vector3.up;

        Normals[20] = Vector3.down;
        Normals[21] = Vector3.down;
        Normals[22] = Vector3.down;
        Normals[23] = Vector3.down;

        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.normals = Normals;
        mesh.triangles = triangles;

        MeshFilter _glassMeshFilter = glassGameObject.GetComponent<MeshFilter>();
        _glassMeshFilter.mesh = mesh;

        var _collider = glassGameObject.GetComponent<MeshCollider>();
        if (_collider == null)
        {
            _collider = glassGameObject.AddComponent<MeshCollider>();
        }
    }

    /// <summary>
    /// Join allowance for straight frame sides. Straight45 gives nothing. StraightH lengthens left
    /// and right bars at both ends by AddFrameLengthM. HStraight does the same for top and bottom
    /// bars. Lengthened bars get z scale 0.995.
    /// </summary>
    private AddLengthStruct GetFrameAddlength(BarJoinType barJoinType, BarPosition barPos, DXFPara dxfPara)
    {
        AddLengthStruct addLengthStruct = new AddLengthStruct(0f, 0f);

        // No allowance, and scale one from the constructor.
        if (barJoinType == BarJoinType.Straight45)
        {
        }
        else if (barJoinType == BarJoinType.StraightH)
        {
            // Example: AddFrameLengthM 0.03 adds 0.03 at each end of a left bar. CreateFrameDXF's
            // shift is then 0.5 × (0.03 − 0.03) = 0, keeping the profile centred.
            if (barPos == BarPosition.Left || barPos == BarPosition.Right)
            {
                addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._objectScale = objectScale1;
            }
        }
        else if (barJoinType == BarJoinType.HStraight)
        {
            if (barPos == BarPosition.Top || barPos == BarPosition.Bottom)
            {
                addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._objectScale = objectScale1;
            }
        }

        return addLengthStruct;
    }

    /// <summary>
    /// Allowance table for sloped-top frames, keyed by the frame join type, the quadrangle join
    /// type and the bar position. Bars that get length at both ends alongside lengthened side bars
    /// receive the smaller 0.99 scale. Any combination not listed returns zero allowance and scale
    /// one.
    /// </summary>
    private AddLengthStruct GetFrameBEWAddlength(BarJoinType barJoinType, QuaDrangleBarJoinType quaDrangleBarJoinType, BarPosition barPos, DXFPara dxfPara)
    {
        AddLengthStruct addLengthStruct = new AddLengthStruct(0f, 0f);

        // With Straight45, only the StraightH and HStraight quadrangle joins add anything, and
        // then only a top allowance.
        if (barJoinType == BarJoinType.Straight45)
        {
            if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
            {
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
            {
                if (barPos == BarPosition.Left || barPos == BarPosition.Right)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.HStraight)
            {
                if (barPos == BarPosition.Left || barPos == BarPosition.Right || barPos == BarPosition.Bottom)
                {
                }
                else
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
            {
            }
        }
        else if (barJoinType == BarJoinType.StraightH)
        {
            // Under StraightH, side bars mostly get bottom allowance only. Their top ends meet the
            // slope, except with the StraightH quadrangle join, which lengthens both ends.
            if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
            {
                if (barPos == BarPosition.Left || barPos == BarPosition.Right)
                {
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
            {
                if (barPos == BarPosition.Left || barPos == BarPosition.Right)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.HStraight)
            {
                // Example: StraightH + HStraight with 0.03: the left bar gets 0.03 at the bottom
                // and scale 0.995, the top bar 0.03 at each end and 0.99, the bottom bar nothing.
                if (barPos == BarPosition.Left || barPos == BarPosition.Right)
                {
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
                else if (barPos == BarPosition.Top)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale2;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
            {
                if (barPos == BarPosition.Left || barPos == BarPosition.Right)
                {
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
            }
        }
        else if (barJoinType == BarJoinType.HStraight)
        {
            // Under HStraight, the bottom bar gets both-end allowance in every quadrangle case.
            // Side bars get a top allowance only with StraightH.
            if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
            {
                if (barPos == BarPosition.Bottom)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
            {
                if (barPos == BarPosition.Left || barPos == BarPosition.Right)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
                // This is a separate if, not else-if, but a bar has only one position, so at most
                // one of the two blocks applies.
                if (barPos == BarPosition.Bottom)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale2;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.HStraight)
            {
                if (barPos == BarPosition.Bottom || barPos == BarPosition.Top)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale2;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
            {
                if (barPos == BarPosition.Bottom)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale2;
                }
            }
        }

        return addLengthStruct;
    }

    /// <summary>
    /// Gabled frames use the same table as sloped-top frames, branch for branch.
    /// </summary>
    private AddLengthStruct GetFrameTRAddlength(BarJoinType barJoinType, QuaDrangleBarJoinType quaDrangleBarJoinType, BarPosition barPos, DXFPara dxfPara)
    {
        AddLengthStruct addLengthStruct = new AddLengthStruct(0f, 0f);

        // Same as in GetFrameBEWAddlength: with Straight45, only the StraightH and HStraight
        // quadrangle joins add top allowance.
        if (barJoinType == BarJoinType.Straight45)
        {
            if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
            {
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
            {
                if (barPos == BarPosition.Left || barPos == BarPosition.Right)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.HStraight)
            {
                if (barPos == BarPosition.Left || barPos == BarPosition.Right || barPos == BarPosition.Bottom)
                {
                }
                else
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
            {
            }
        }
        else if (barJoinType == BarJoinType.StraightH)
        {
            if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
            {
                if (barPos == BarPosition.Left || barPos == BarPosition.Right)
                {
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
            {
                if (barPos == BarPosition.Left || barPos == BarPosition.Right)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.HStraight)
            {
                if (barPos == BarPosition.Left || barPos == BarPosition.Right)
                {
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
                else if (barPos == BarPosition.Top)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale2;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
            {
                if (barPos == BarPosition.Left || barPos == BarPosition.Right)
                {
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
            }
        }
        else if (barJoinType == BarJoinType.HStraight)
        {
            if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
            {
                if (barPos == BarPosition.Bottom)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
            {
                if (barPos == BarPosition.Left || barPos == BarPosition.Right)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale1;
                }
                if (barPos == BarPosition.Bottom)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale2;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.HStraight)
            {
                if (barPos == BarPosition.Bottom || barPos == BarPosition.Top)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale2;
                }
            }
            else if (quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
            {
                if (barPos == BarPosition.Bottom)
                {
                    addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                    addLengthStruct._objectScale = objectScale2;
                }
            }
        }

        return addLengthStruct;
    }

    /// <summary>
    /// Allowance for the straight sides of arched frames. StraightH gives sides a bottom allowance
    /// and the top bar both ends. HStraight gives sides a top allowance and the bottom bar both
    /// ends. Straight45 gives nothing.
    /// </summary>
    private AddLengthStruct GetFrameCAAddlength(BarJoinType barJoinType, BarPosition barPos, DXFPara dxfPara)
    {
        AddLengthStruct addLengthStruct = new AddLengthStruct(0f, 0f);

        if (barJoinType == BarJoinType.Straight45)
        {
        }
        else if (barJoinType == BarJoinType.StraightH)
        {
            // Example: StraightH with 0.03 gives a left bar 0.03 at the bottom only, scale 0.995.
            // CreateFrameDXF then shifts it by 0.5 × (0 − 0.03) = −0.015.
            if (barPos == BarPosition.Left || barPos == BarPosition.Right)
            {
                addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._objectScale = objectScale1;
            }
            else if (barPos == BarPosition.Top)
            {
                addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._objectScale = objectScale2;
            }
        }
        else if (barJoinType == BarJoinType.HStraight)
        {
            // Side bars get length only at the top, because their bottoms meet the full-width
            // bottom bar.
            if (barPos == BarPosition.Left || barPos == BarPosition.Right)
            {
                addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._objectScale = objectScale1;
            }
            // The bottom bar is lengthened at both ends and takes the smaller 0.99 scale so it
            // sits behind the sides.
            if (barPos == BarPosition.Bottom)
            {
                addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._objectScale = objectScale2;
            }
        }

        return addLengthStruct;
    }

    /// <summary>
    /// Same rules as GetFrameCAAddlength, branch for branch.
    /// </summary>
    private AddLengthStruct GetFrameCASAddlength(BarJoinType barJoinType, BarPosition barPos, DXFPara dxfPara)
    {
        AddLengthStruct addLengthStruct = new AddLengthStruct(0f, 0f);

        if (barJoinType == BarJoinType.Straight45)
        {
        }
        else if (barJoinType == BarJoinType.StraightH)
        {
            if (barPos == BarPosition.Left || barPos == BarPosition.Right)
            {
                addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._objectScale = objectScale1;
            }
            else if (barPos == BarPosition.Top)
            {
                addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._objectScale = objectScale2;
            }
        }
        else if (barJoinType == BarJoinType.HStraight)
        {
            if (barPos == BarPosition.Left || barPos == BarPosition.Right)
            {
                addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._objectScale = objectScale1;
            }
            if (barPos == BarPosition.Bottom)
            {
                addLengthStruct._topAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._bottomAddLength = dxfPara.AddFrameLengthM;
                addLengthStruct._objectScale = objectScale2;
            }
        }

        return addLengthStruct;
    }

    /// <summary>
    /// Allowance for FrameCAS inner mullions from two codes. Top code 1 adds AddMullionFrameLengthM
    /// and 2 adds AddMullionLengthM. Bottom code 1 adds AddMullionFrameLengthM at the bottom. Any
    /// code that adds length sets scale 0.995, and other codes leave zero and scale one.
    /// </summary>
    private AddLengthStruct GetFrameCASMullionAddlength(int topEnum, int bottomEnum, DXFPara dxfPara)
    {
        AddLengthStruct addLengthStruct = new AddLengthStruct(0f, 0f);

        // Example: the call (2, 1) used in ChangeProfile gives AddMullionLengthM at the top,
        // AddMullionFrameLengthM at the bottom and z scale 0.995.
        if (topEnum == 1)
        {
            addLengthStruct._topAddLength = dxfPara.AddMullionFrameLengthM;
            addLengthStruct._objectScale = objectScale1;
        }
        else if (topEnum == 2)
        {
            addLengthStruct._topAddLength = dxfPara.AddMullionLengthM;
            addLengthStruct._objectScale = objectScale1;
        }

        // The bottom code is checked on its own after the top code, so both ends can receive
        // length in one call.
        if (bottomEnum == 1)
        {
            addLengthStruct._bottomAddLength = dxfPara.AddMullionFrameLengthM;
            addLengthStruct._objectScale = objectScale1;
        }
        else if (bottomEnum == 2)
        {
            addLengthStruct._topAddLength = dxfPara.AddMullionLengthM;
            addLengthStruct._objectScale = objectScale1;
        }

        return addLengthStruct;
    }


}
