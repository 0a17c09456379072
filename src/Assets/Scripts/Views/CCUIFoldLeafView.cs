/*
 * Lets the user edit a fold leaf model (left and right counts, open method, bar join type, joint
 * bar) through dropdowns and toggles, and rebuilds its scene objects as values change. SetFoldLeaf
 * stores the model and snapshots its settings, and Init wires the controls. Each control handler
 * writes the model, recomputes it and calls Refresh to push model values back into the controls.
 * Submit sends the snapshot and the current values through ClickSignal, while Cancel writes the
 * snapshot back and rebuilds. Both then slide the panel off the right edge of the screen and
 * deactivate it and its background.
 */
using System;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUIFoldLeafView : View
    {
        public GameObject LeftParaObject;
        public GameObject RightParaObject;
        public GameObject FramBarObject;
        public GameObject OpenGroupObject;
        public GameObject ExistBarJoinObject;
        public GameObject SubmitObject;
        public GameObject CancelObject;
        public GameObject BackGround;

        private Button _submitButton;
        private Button _cancelButtom;

        /// <summary>
        /// Model being edited, assigned only by SetFoldLeaf. Refresh returns early while it is
        /// null, but the control handlers use it directly, so SetFoldLeaf must run before any
        /// control is touched.
        /// </summary>
        private FoldLeaf _foldLeaf;
        /// <summary>
        /// Settings the model had when SetFoldLeaf was called. Submit sends them as PreData and
        /// cancel writes them back into the model.
        /// </summary>
        private FoldLeafUIParameter _foldLeafParameter;

        private Dropdown leftDropDown;
        private Dropdown rightDropDown;

        //Prefab
        private UnityEngine.Object _barPrefab;
        private UnityEngine.Object _glassLeafPrefab;
        /// <summary>
        /// Command type copied into every parameter that submit sends.
        /// </summary>
        public CommandType type = CommandType.Update_FoldLeaf;
        /// <summary>
        /// Set once submit or cancel starts the slide-out, and submit returns early while it is
        /// set. OnEnable clears it, so a panel that is shown again accepts input.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        /// <summary>
        /// Raised by OnSubmitButtonClick with the before and after settings and the target id.
        /// </summary>
        public Signal<UIFoldLeafParameter> ClickSignal = new Signal<UIFoldLeafParameter>();
        /// <summary>
        /// Loads the bar and glass leaf prefabs and attaches handlers to the controls. It must run
        /// before Refresh, which uses the dropdown references found here. Each toggle lambda passes
        /// its own toggle's GameObject, so the handlers tell the options apart by object name.
        /// </summary>
        internal void Init()
        {
            _barPrefab = Resources.Load("Prefab/Bar", typeof(GameObject));
            _glassLeafPrefab = Resources.Load("Prefab/GlassLeaf", typeof(GameObject));

            //价差数量
            leftDropDown = LeftParaObject.GetComponent<Dropdown>();
            if (leftDropDown != null)
            {
                leftDropDown.onValueChanged.AddListener(DoLeftDropDown);
            }

            rightDropDown = RightParaObject.GetComponent<Dropdown>();
            if (rightDropDown != null)
            {
                rightDropDown.onValueChanged.AddListener(DoRightDropDown);
            }

            _submitButton = SubmitObject.GetComponent<Button>();
            if (_submitButton != null)
            {
                _submitButton.onClick.AddListener(OnSubmitButtonClick);
            }

            _cancelButtom = CancelObject.GetComponent<Button>();
            if (_cancelButtom != null)
            {
                _cancelButtom.onClick.AddListener(OnCancelButtonClick);
            }

            //打开方式
            var openToggles = OpenGroupObject.GetComponentsInChildren<Toggle>();
            foreach (var item in openToggles)
            {
                item.onValueChanged.AddListener((isOn) => { DoOpenMethodChange(isOn, item.gameObject); });
            }

            //边框类型
            var frameToggles = FramBarObject.GetComponentsInChildren<Toggle>();
            foreach (var item in frameToggles)
            {
                item.onValueChanged.AddListener(isOn => { DoFrameTypeJoin(isOn, item.gameObject); });
            }

            ExistBarJoinObject.GetComponent<Toggle>()
                .onValueChanged.AddListener(isOn => { DoExistBarJoin(isOn, ExistBarJoinObject); });
        }


        /// <summary>
        /// The dropdown index is stored as the count itself, so option 0 means a count of 0. The
        /// model is rebuilt before Refresh syncs the controls.
        /// </summary>
        private void DoLeftDropDown(int arg0)
        {
            _foldLeaf.LeftCount = arg0;
            UpdateFoldLeaf();
            Refresh();
        }

        private void DoRightDropDown(int arg0)
        {
            _foldLeaf.RightCount = arg0;
            UpdateFoldLeaf();
            Refresh();
        }

        /// <summary>
        /// Rebuilds the fold leaf's scene objects from the model. Old children are removed and
        /// ReCalFoldLeaf recomputes the leaf list. Each leaf then gets a glass leaf instance with
        /// its mesh, a LeafFrame group holding one bar instance per frame bar, vertex data in its
        /// SelfManager components, and an OpenWay mesh.
        /// </summary>
        private void UpdateFoldLeaf()
        {
            //删除原子件
            for (var i = _foldLeaf.AttachObject.transform.childCount - 1; i >= 0; i--)
                Destroy(_foldLeaf.AttachObject.transform.GetChild(i).gameObject);

            // Unity's Destroy is deferred to the end of the frame, so the old children still sit
            // under AttachObject while the new ones are added.
            _foldLeaf.ReCalFoldLeaf();
            var foldLeaf = _foldLeaf;
            var FoldLeafObject = _foldLeaf.AttachObject;
            if (foldLeaf != null)
            {
                for (var j = 0; j < foldLeaf._leafElementList.Count; j++)
                {
                    var leaf = foldLeaf._leafElementList[j];

                    var childLeaf = Instantiate(_glassLeafPrefab) as GameObject;
                    // The leaf is parented before its localPosition is set further down, so
                    // PosOffset3M ends up relative to the fold leaf object.
                    childLeaf.transform.SetParent(FoldLeafObject.transform);

                    //leaf部分
                    leaf.AttachObject = childLeaf;
                    var meshLeaf = childLeaf.GetComponent<MeshFilter>();
                    var containerLeaf = new Mesh
                    {
                        vertices = leaf.Vertices,
                        triangles = leaf.Triangles,
                        uv = leaf.UVS,
                        normals = leaf.Normals
                    };
                    meshLeaf.mesh = containerLeaf;
                    var meshColliderLeaf = childLeaf.GetComponent<MeshCollider>();
                    if (meshColliderLeaf == null)
                    {
                        childLeaf.AddComponent<MeshCollider>();
                    }
                    // Copies the local vertices into the world-vertex array that is later handed
                    // to SelfManager. That array must hold at least Vertices.Length entries.
                    for (var k = 0; k < leaf.Vertices.Length; k++)
                    {
                        leaf._vertices4World[k] = leaf.Vertices[k];
                    }

                    // Frame部分
                    var Obj = new GameObject();
                    Obj.transform.SetParent(childLeaf.transform);
                    Obj.name = "LeafFrame";
                    leaf._frame.AttachObject = Obj;
                    if (leaf._frame.FrameBarList != null)
                    {
                        leaf._frame.FrameBarList.ForEach(x =>
                        {
                            var child = Instantiate(_barPrefab) as GameObject;
                            // Each bar is named after its position value, and the same text
                            // becomes SelfManager.typeName.
                            child.name = x._barPosition.ToString();
                            MeshFilter mesh = child.GetComponent<MeshFilter>();
                            var container = new Mesh
                            {
                                vertices = x.Vertices,
                                triangles = x.Triangles,
                                uv = x.UVS,
                                normals = x.Normals
                            };
                            mesh.mesh = container;
                            var meshCollider = child.GetComponent<MeshCollider>();
                            if (meshCollider == null)
                            {
                                child.AddComponent<MeshCollider>();
                            }
                            for (var i = 0; i < x.Vertices.Length; i++)
                            {
                                x._vertices4World[i] = x.Vertices[i];
                            }
                            // The bar has no parent yet, so this offset is applied in world space.
                            // SetParent further down keeps that world position by default.
                            child.transform.localPosition = x.PosOffset3M;

                            SelfManager managerOpenWay = child.GetComponent<SelfManager>();
                            managerOpenWay.typeName = x._barPosition.ToString(); //名称/类型
                            managerOpenWay.Vertices4World = x._vertices4World;
                            managerOpenWay.Vertices4 = x.Vertices4;
                            managerOpenWay.ptNumber = x.Vertices4World.Length;
                            // Every bar and every leaf points at the shared fold leaf root, not at
                            // its own leaf.
                            managerOpenWay.OwnGameObject = FoldLeafObject;

                            child.transform.SetParent(Obj.transform);
                            x.AttachObject = child;
                        });
                    }
                    childLeaf.transform.localPosition = leaf.PosOffset3M;
                    // This runs after the bars are parented and after the leaf is positioned. It
                    // moves the whole bar group to P1M3 in world space, and each bar keeps its
                    // offset relative to the group.
                    Obj.transform.position = leaf.P1M3;

                    //注入leaf的信息
                    SelfManager managerLeafFrame = childLeaf.GetComponent<SelfManager>();
                    managerLeafFrame.Vertices4World = leaf._vertices4World;
                    managerLeafFrame.Vertices4 = leaf.Vertices4;
                    managerLeafFrame.ptNumber = leaf.Vertices4World.Length;
                    managerLeafFrame.OwnGameObject = FoldLeafObject;


                    // Finds the prefab child named OpenWay and gives it a mesh built from the
                    // leaf's OpenWay data.
                    for (int i = 0; i < childLeaf.transform.childCount; i++)
                    {
                        if (childLeaf.transform.GetChild(i).gameObject.name == "OpenWay")
                        {
                            var childWay = childLeaf.transform.GetChild(i).gameObject;
                            childWay.transform.localPosition = new Vector3(childWay.transform.localPosition.z,
                                childWay.transform.localPosition.y,
                                VirtualCCHelper.GetZValue(childWay.name));
                            MeshFilter mesh = childWay.GetComponent<MeshFilter>();
                            // Only vertices and triangles are set, so this mesh carries no UVs or
                            // normals.
                            var container = new Mesh
                            {
                                vertices = leaf.OpenWayFrameVertices,
                                triangles = leaf.OpenWayTriangles,
                            };
                            mesh.mesh = container;

                            SelfManager managerOpenWay = childWay.GetComponent<SelfManager>();
                            managerOpenWay.Vertices4World = leaf.OpenWayVertices4World;
                            managerOpenWay.Vertices4 = leaf.OpenWayVertices4;
                            managerOpenWay.ptNumber = leaf.OpenWayPtLength;

                            // Relies on the declared integer order of LeafOpenWay: BottomFixed and
                            // every value after it give 1, and every value before it gives 0.
                            managerOpenWay.FullLine =
                                ((int) leaf.LeafOpenWay >= (int) LeafOpenWay.BottomFixed) ? 1 : 0; //是否为全线框
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Names other than In, Out and Fixed leave the method as it was but still recalculate and
        /// refresh. Only ReCal runs here, not UpdateFoldLeaf.
        /// </summary>
        private void DoOpenMethodChange(bool value, GameObject obj)
        {
            if (!value)
            {
                return; // 如果是false 就不往下执行了
            }

            // Also checks the toggle's own current state, so a callback for a toggle that is no
            // longer on changes nothing.
            if (obj.transform.gameObject.GetComponent<Toggle>().isOn == false)
            {
                return;
            }

            if (obj.transform.gameObject.name == "In")
            {
                _foldLeaf.LeafOpenMethod = LeafOpenMethod.In;
            }
            else if (obj.transform.gameObject.name == "Out")
            {
                _foldLeaf.LeafOpenMethod = LeafOpenMethod.Out;
            }
            else if (obj.transform.gameObject.name == "Fixed")
            {
                _foldLeaf.LeafOpenMethod = LeafOpenMethod.Fixed;
            }
            _foldLeaf.ReCal();
            Refresh();
        }

        /// <summary>
        /// Maps the name of the toggle that turned on to a join type. Any unrecognised name falls
        /// back to Straight45.
        /// </summary>
        private void DoFrameTypeJoin(bool isOn, GameObject gameObject)
        {
            if (!isOn)
            {
                return; // 如果是false 就不往下执行了
            }

            if (gameObject.name == "Straight45")
            {
                _foldLeaf.BarJoinType = BarJoinType.Straight45;
            }
            else if (gameObject.name == "StraightH")
            {
                _foldLeaf.BarJoinType = BarJoinType.StraightH;
            }
            else if (gameObject.name == "StraightV")
            {
                _foldLeaf.BarJoinType = BarJoinType.StraightV;
            }
            else
            {
                _foldLeaf.BarJoinType = BarJoinType.Straight45;
            }
            _foldLeaf.ReCal();
            Refresh();
        }

        /// <summary>
        /// Acts on both on and off. It only recomputes the model, without rebuilding objects or
        /// calling Refresh.
        /// </summary>
        private void DoExistBarJoin(bool value, GameObject obj)
        {
            _foldLeaf.ExistJointBar = value;
            _foldLeaf.ReCal();
        }

        /// <summary>
        /// Does nothing while the panel is hidden or already closing. Otherwise it sends the
        /// settings captured by SetFoldLeaf as PreData and the model's live settings as
        /// CurrentData.
        /// </summary>
        public void OnSubmitButtonClick()
        {
            if (!gameObject.activeInHierarchy || _closing)
            {
                return;
            }
            var parameter = new UIFoldLeafParameter();
            parameter.type = type; //此处为CommandType
            parameter.FoldLeaf = _foldLeaf;


            parameter.PreData.leftCount = _foldLeafParameter._leftCount;
            parameter.PreData.rightCount = _foldLeafParameter._rightCount;
            parameter.PreData.existJointBar = _foldLeafParameter._existJointBar;
            parameter.PreData.barJoinType = _foldLeafParameter._barJoinType;
            parameter.PreData.leafOpenMethod = _foldLeafParameter._leafOpenMethod;

            parameter.CurrentData.leftCount = _foldLeaf.LeftCount;
            parameter.CurrentData.rightCount = _foldLeaf.RightCount;
            parameter.CurrentData.existJointBar = _foldLeaf.ExistJointBar;
            parameter.CurrentData.barJoinType = _foldLeaf.BarJoinType;
            parameter.CurrentData.leafOpenMethod = _foldLeaf.LeafOpenMethod;

            // TargetID becomes the key whose value is this same model instance, compared by
            // reference. If several keys match, the last one in enumeration order wins, and if
            // none match it stays -1.
            parameter.TargetID = -1; //默认为-1
            foreach (var map in VirtualCCHelper.ReleationMap)
            {
                var foldleafTemp = map.Value as FoldLeaf;
                if (foldleafTemp != null && foldleafTemp == _foldLeaf)
                {
                    parameter.TargetID = map.Key;
                }
            }
            // Set before dispatching, so a second submit during the half-second slide returns
            // early.
            _closing = true;
            ClickSignal.Dispatch(parameter);
            // Slides the panel so its x lands half its width plus 10 px beyond Screen.width. For
            // example, 1920 + 400 * 0.5 + 10 = 2130. The panel and BackGround are deactivated only
            // when the 0.5 s tween completes.
            GetComponent<RectTransform>()
                .DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * .5f + 10, .5f)
                .OnComplete(() =>
                {
                    BackGround.SetActive(false);
                    this.gameObject.SetActive(false);
                });
        }

        /// <summary>
        /// Unlike submit, this does not check _closing. It writes the snapshot back into the model,
        /// rebuilds the objects with UpdateFoldLeaf and syncs the controls, then slides out the
        /// same way as submit.
        /// </summary>
        public void OnCancelButtonClick()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            _closing = true;
            _foldLeaf.LeftCount = _foldLeafParameter._leftCount;
            _foldLeaf.RightCount = _foldLeafParameter._rightCount;
            _foldLeaf.ExistJointBar = _foldLeafParameter._existJointBar;
            _foldLeaf.BarJoinType = _foldLeafParameter._barJoinType;
            _foldLeaf.LeafOpenMethod = _foldLeafParameter._leafOpenMethod;
            UpdateFoldLeaf();
            Refresh();
            GetComponent<RectTransform>()
                .DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * .5f + 10, .5f)
                .OnComplete(() =>
                {
                    BackGround.SetActive(false);
                    this.gameObject.SetActive(false);
                });
        }

        /// <summary>
        /// Stores the model and snapshots its five settings. Cancel restores that snapshot and
        /// submit reports it as PreData, so this must be called before the panel is used.
        /// </summary>
        public void SetFoldLeaf(FoldLeaf foldLeaf)
        {
            _foldLeaf = foldLeaf;
            _foldLeafParameter._leftCount = _foldLeaf.LeftCount;
            _foldLeafParameter._rightCount = _foldLeaf.RightCount;
            _foldLeafParameter._existJointBar = _foldLeaf.ExistJointBar;
            _foldLeafParameter._leafOpenMethod = _foldLeaf.LeafOpenMethod;
            _foldLeafParameter._barJoinType = _foldLeaf.BarJoinType;
        }

        /// <summary>
        /// Pushes model values into the controls. Assigning Dropdown.value or Toggle.isOn can run
        /// the listeners added in Init, which write the same value back to the model.
        /// </summary>
        public void Refresh()
        {
            if (_foldLeaf == null)
            {
                return;
            }
            InitLeafPara();
            InitOpenMethod();
            InitFrameType();
            InitExistBarJoin();
        }

        private void InitLeafPara()
        {
            leftDropDown.value = _foldLeaf.LeftCount;
            rightDropDown.value = _foldLeaf.RightCount;
        }

        /// <summary>
        /// Only switches the matching toggle on and never switches any off. An open method other
        /// than In, Out or Fixed selects the Fixed toggle.
        /// </summary>
        private void InitOpenMethod()
        {
            var openToggles = OpenGroupObject.GetComponentsInChildren<Toggle>();
            foreach (var item in openToggles)
            {
                bool isCurrentMethod = false;

                if (_foldLeaf.LeafOpenMethod == LeafOpenMethod.In)
                {
                    isCurrentMethod = item.gameObject.name == "In" ? true : false;
                }
                else if (_foldLeaf.LeafOpenMethod == LeafOpenMethod.Out)
                {
                    isCurrentMethod = item.gameObject.name == "Out" ? true : false;
                }
                else if (_foldLeaf.LeafOpenMethod == LeafOpenMethod.Fixed)
                {
                    isCurrentMethod = item.gameObject.name == "Fixed" ? true : false;
                }
                else
                {
                    isCurrentMethod = item.gameObject.name == "Fixed" ? true : false;
                }

                if (isCurrentMethod)
                {
                    item.isOn = true;
                }
            }
        }

        /// <summary>
        /// Sets every frame toggle explicitly, on only for the one named after the current join
        /// type. Toggles with any other name are switched off.
        /// </summary>
        private void InitFrameType()
        {
            var frameToggles = FramBarObject.GetComponentsInChildren<Toggle>();
            foreach (var item in frameToggles)
            {
                if (item.gameObject.name == "Straight45")
                {
                    item.isOn = _foldLeaf.BarJoinType == BarJoinType.Straight45 ? true : false;
                }
                else if (item.gameObject.name == "StraightH")
                {
                    item.isOn = _foldLeaf.BarJoinType == BarJoinType.StraightH ? true : false;
                }
                else if (item.gameObject.name == "StraightV")
                {
                    item.isOn = _foldLeaf.BarJoinType == BarJoinType.StraightV ? true : false;
                }
                else
                {
                    item.isOn = false;
                }

            }
        }

        private void InitExistBarJoin()
        {
            ExistBarJoinObject.GetComponent<Toggle>().isOn = _foldLeaf.ExistJointBar;
        }
    }
}
