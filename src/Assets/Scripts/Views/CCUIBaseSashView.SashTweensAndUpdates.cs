/*
 * Animates and rebuilds the sash model shown by this view. Input from the open-way picker, the
 * leaf-count slider and the join-type toggles goes into _baseSash, which recalculates its state.
 * UpdateSash then destroys every child of _baseSash.AttachObject and instantiates one prefab per
 * sash element. It copies leaf, bar, arrow and open-way meshes into those prefabs and links each
 * model object to its GameObject through AttachObject. The two tween methods read those
 * AttachObject links and the P1M/EndP1M values, so a build has to run before any animation plays.
 */
using System;
using System.Linq;
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public partial class CCUIBaseSashView : View
    {
        #region SashTweenAnimation

        /// <summary>
        /// Plays the leaves one after another through nested OnComplete callbacks. Each leaf slides
        /// along local x to its EndP1M.x in 1 s and back to its P1M.x in 1 s, and only then does
        /// the next leaf start. Two leaves take 4 s and three take 6 s. Only count 2 and count 3
        /// start any tween; for any other value nothing moves and PlayBtn is not touched. count
        /// must not exceed the element count, since indices up to count-1 are read.
        /// </summary>
        private void DoSashTweenMove(int count)
        {
            // Sorting by PathWay, the same value UpdateSash adds to each leaf's local z, makes the
            // play order follow the depth tracks rather than list order. The as-cast assumes every
            // element here holds a SashLeaf.
            var sashEleList = _baseSash._sashElementList.OrderBy(x => (x._sashLeaf as SashLeaf).PathWay).ToList();
            //两窗
            if (count == 2)
            {
                (sashEleList[0]._sashLeaf.AttachObject.transform).DOLocalMoveX((sashEleList[0]._sashLeaf as SashLeaf).EndP1M.x, 1f).OnComplete(()=> {
                    (sashEleList[0]._sashLeaf.AttachObject.transform).DOLocalMoveX((sashEleList[0]._sashLeaf as SashLeaf).P1M.x, 1f).OnComplete(()=> {
                        (sashEleList[1]._sashLeaf.AttachObject.transform).DOLocalMoveX((sashEleList[1]._sashLeaf as SashLeaf).EndP1M.x, 1f).OnComplete(()=> {
                            (sashEleList[1]._sashLeaf.AttachObject.transform).DOLocalMoveX((sashEleList[1]._sashLeaf.P1M.x), 1f).OnComplete(()=>{
                                // Re-enabled only in the innermost callback, so the button keeps
                                // whatever state it had until the whole 4 s chain has finished.
                                PlayBtn.interactable = true;
                            });
                        });
                    });
                });
                
            }
            else if (count == 3)
            {
                (sashEleList[0]._sashLeaf.AttachObject.transform).DOLocalMoveX((sashEleList[0]._sashLeaf as SashLeaf).EndP1M.x, 1f).OnComplete(()=> {
                    (sashEleList[0]._sashLeaf.AttachObject.transform).DOLocalMoveX((sashEleList[0]._sashLeaf.P1M.x), 1f).OnComplete(()=>{
                        (sashEleList[1]._sashLeaf.AttachObject.transform).DOLocalMoveX((sashEleList[1]._sashLeaf as SashLeaf).EndP1M.x, 1f).OnComplete(()=> {
                            (sashEleList[1]._sashLeaf.AttachObject.transform).DOLocalMoveX((sashEleList[1]._sashLeaf.P1M.x), 1f).OnComplete(()=>{
                                (sashEleList[2]._sashLeaf.AttachObject.transform).DOLocalMoveX((sashEleList[2]._sashLeaf as SashLeaf).EndP1M.x, 1f).OnComplete(()=> {
                                    (sashEleList[2]._sashLeaf.AttachObject.transform).DOLocalMoveX((sashEleList[2]._sashLeaf.P1M.x), 1f).OnComplete(()=>{
                                    // Same rule for three leaves: the button comes back only after
                                    // the sixth tween, 6 s after the start.
                                    PlayBtn.interactable = true;});
                                });
                            });
                        });
                    });
                });
            }
        }

        /// <summary>
        /// Plays the demo for a sash that has a screen leaf. The first SashLeaf with an open way
        /// slides to EndP1M.x, the screen leaf swings from 0 to 60 and back to 0, and then the sash
        /// leaf slides back to P1M.x. Each of the four steps lasts 1 s and starts from the previous
        /// step's OnComplete, so a full run takes 4 s.
        /// </summary>
        private void DoSpecialSashTweenMove()
        {
            // Elements are told apart by their TypeName string, so a leaf whose TypeName is not
            // exactly one of these literals is left out of both lists.
            var sashEleList = _baseSash._sashElementList.Where(x => x._sashLeaf.TypeName == "SashLeaf").ToList();
            // Leaves with LeafOpenWay.None are skipped, and only the first leaf that remains is
            // animated.
            var tempList = sashEleList.Where(x => (x._sashLeaf as SashLeaf).LeafOpenWay != LeafOpenWay.None).ToList();
            // Only the first ScreenLeaf element is used; the tweens below write its Angle.
            var tempSashLef = _baseSash._sashElementList.Where(x => x._sashLeaf.TypeName == "ScreenLeaf").FirstOrDefault()._sashLeaf
                 as ScreenLeaf;
            // If no leaf has an open way there is nothing to slide, so the method returns before
            // any tween starts and leaves PlayBtn as it is.
            if(tempList.Count==0)
            {
                return;
            }
            (tempList[0]._sashLeaf.AttachObject.transform).DOLocalMoveX((tempList[0]._sashLeaf as SashLeaf).EndP1M.x, 1f).OnComplete(() => {
                // DOVirtual.Float tweens a bare number from 0 to 60 over 1 s and calls back every
                // frame; the callback, not DOTween, applies the number to the leaf.
                var tweener = DOVirtual.Float(0, 60, 1f, (Value) => {
                    // The int cast truncates, so 59.7 becomes 59. Angle is stored on the leaf, and
                    // a later UpdateGlassSash reapplies whatever value it holds.
                    tempSashLef.Angle = (int)Value;
                    // Turns the screen leaf's GameObject according to its open way and the new
                    // angle on every frame of the tween.
                    VirtualCCHelper.SetLeafRotation(tempSashLef.AttachObject, tempSashLef.LeafOpenWay, tempSashLef.Angle);
                });

                // The closing tween is created only once opening has completed, so the two never
                // write Angle at the same time.
                tweener.OnComplete(() => {
                    // Runs from 60 back to 0, so Angle ends at 0, where it started.
                    var tweener1 = DOVirtual.Float(60, 0, 1f, (Value) => {
                        tempSashLef.Angle = (int)Value;
                        VirtualCCHelper.SetLeafRotation(tempSashLef.AttachObject, tempSashLef.LeafOpenWay, tempSashLef.Angle);
                    });
                    // The slide back is the last step, and PlayBtn is enabled only when it ends.
                    tweener1.OnComplete(()=>{
                        (tempList[0]._sashLeaf.AttachObject.transform).DOLocalMoveX((tempList[0]._sashLeaf as SashLeaf).P1M.x, 1f).OnComplete(()=>{
                            PlayBtn.interactable = true;
                        });
                    });
                });
            });
        }

        #endregion
        ///SashOpenWayClick
        private void OnOpenSash()
        {
            // The picker panel is shown and its old buttons are removed before new ones are made.
            // Going backwards keeps the child indices valid while destroying.
            SashOpenWayObject.SetActive(true);
            for (int i = SashOpenGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(SashOpenGroup.transform.GetChild(i).gameObject);
            }

            // The sprite folder depends on both sash type and leaf count. For example, a glass
            // sash with Count 3 reads Textures/SashOpenWay/GlassSashLeaf/3/. Each sprite in that
            // folder becomes one open-way choice.
            string path = null;
            if (_baseSash.sashType == SashType.GlassSash)
            {
                path = "Textures/SashOpenWay/GlassSashLeaf/" + _baseSash.Count + "/";
            }
            else if (_baseSash.sashType == SashType.ScreenSash)
            {
                path = "Textures/SashOpenWay/ScreenSashLeaf/" + _baseSash.Count + "/";
            }
            // LoadAll returns every Sprite under that Resources path. Apart from the two entries
            // fixed next, the code does not depend on their order.
            var obj = Resources.LoadAll(path, typeof(Sprite));
            // These two calls move the sprites with these exact names to indices 0 and 1, so their
            // buttons come first in the group. A name that is absent leaves its slot unchanged.
            ExchangePos(obj, "00-11-201", 0);
            ExchangePos(obj, "01-10-200", 1);
            for (int i = 0; i < obj.Length; i++)
            {
                // One button is made per sprite. The prefab is expected to carry an Image and a
                // Button, and each is looked up and skipped when it is absent.
                GameObject window = Instantiate(_sashOpenWayPrefab) as GameObject;
                window.transform.SetParent(SashOpenGroup.transform);
                Image image = window.GetComponent<Image>();
                if (image != null)
                {
                    image.sprite = obj[i] as Sprite;
                }
                Button btn = window.GetComponent<Button>();
                if(btn!=null)
                {
                    // image is declared inside the loop, so each lambda captures its own Image and
                    // reports that button's sprite name. That name becomes the chosen path-way
                    // type.
                    btn.onClick.AddListener(() =>
                    {
                        DoOpenSashWayClicked(image.sprite.name);
                    });
                }
            }
        }
        /// <summary>
        /// Swaps the first element named _name into position index and moves the previous occupant
        /// to the slot where the match was found. Example: with [a, b, X] and index 0, X is found
        /// at 2, giving [X, b, a]. Only the first match moves. With no match the array is
        /// unchanged. index must lie within the array.
        /// </summary>
        void ExchangePos(UnityEngine.Object[] array,string _name,int index)
        {
            var temp = array[index];
            for (int i = 0; i < array.Length; i++)
            {
                if(array[i].name==_name)
                {
                    array[index] = array[i];
                    array[i] = temp;
                    break;
                }
            }
        }
        /// <summary>
        /// Stores the chosen sprite name as _pathWayType, then rebuilds the 3D sash and refreshes
        /// before hiding the picker. SetLeafUI is called last, with the same name, after the
        /// rebuild has run.
        /// </summary>
        private void DoOpenSashWayClicked(string name)
        {
            _baseSash._pathWayType = name;
            UpdateSash();
            Refresh();

            // The picker closes once a choice is made; OnOpenSash opens it again.
            SashOpenWayObject.SetActive(false);
            SetLeafUI(name);
        }

        /// <summary>
        /// Handles the leaf-count slider. The float value is compared with the int Count directly
        /// and truncated by the cast when stored, so 4.0 becomes 4. Glass sashes reject 7, and
        /// screen sashes reject 7 and 3. A rejected or unchanged value leaves Count and the model
        /// alone, but SetLeafUI and PlayBtn still run.
        /// </summary>
        private void SliderValueChange(float value)
        {
            // Only a real change leads to UpdateSash and Refresh, so moving the slider back onto
            // the current value does not rebuild.
            if (_baseSash.sashType == SashType.GlassSash && _baseSash.Count != value && value != 7)
            {
                _baseSash.Count = (int)value;
                UpdateSash();
                Refresh();
            }
            // Same rule for screen sashes, with 3 also excluded. The two type checks are
            // exclusive, so at most one branch runs per event.
            if(_baseSash.sashType == SashType.ScreenSash && _baseSash.Count != value && value !=7 && value !=3)
            {
                _baseSash.Count = (int)value;
                UpdateSash();
                Refresh();
            }
            if(_baseSash!=null)
            {
                // Runs on every slider event, whether or not the count changed, and reapplies the
                // current path-way type to the leaf UI.
                SetLeafUI(_baseSash._pathWayType);
            }
            // The button is enabled after every slider event, including rejected values.
            PlayBtn.interactable = true;
        }

        /// <summary>
        /// 生成铝窗
        /// </summary>
        private void UpdateSash()
        {
            // Chooses the rebuild by sash type; for any other type nothing in the scene changes.
            if (_baseSash.sashType == SashType.GlassSash)
            {
                UpdateGlassSash();
            }
            else if (_baseSash.sashType == SashType.ScreenSash)
            {
                UpdateScreenSash();
            }
        }
        /// <summary>
        /// 更新玻璃窗
        /// </summary>
        private void UpdateGlassSash()
        {
            // Clears the previous build by destroying every child of the sash root, back to front
            // so indices stay valid. Unity's Destroy takes effect at the end of the frame, so the
            // old children still exist next to the new ones until then.
            for (int i = _baseSash.AttachObject.transform.childCount - 1; i >= 0; i--)
            {
                var obj = _baseSash.AttachObject.transform.GetChild(i).gameObject;
                Destroy(obj);
            }
            // ReCalSash runs before any element is read, so the loop below works from the state it
            // leaves behind.
            _baseSash.ReCalSash();
            //生成铝窗 梃  铝框  玻璃          
            var gs = _baseSash as GlassSash;
            // Every leaf object is parented under this root, which is also given as OwnGameObject
            // to sash leaves and to their bars.
            var GlassSashObject = _baseSash.AttachObject;

            // If _baseSash is not a GlassSash, the as-cast gives null and nothing is built after
            // the clear.
            if (gs != null)
            {
                for (int i = 0; i < gs._sashElementList.Count; i++)
                {
                    // The branch is chosen by TypeName. SashLeaf elements get a sliding leaf with
                    // an arrow, and ScreenLeaf elements get a screen leaf with an OpenWay mesh and
                    // a rotation.
                    if (gs._sashElementList[i]._sashLeaf.TypeName == "SashLeaf")
                    {
                        SashLeaf sashLeaf = (SashLeaf)gs._sashElementList[i]._sashLeaf;
                        GameObject targetObject = null;
                        // The prefab follows the element's own _sashType, so a glass sash can
                        // contain screen-type sliding leaves.
                        if (gs._sashElementList[i]._sashType == SashType.GlassSash)
                        {
                            targetObject = Instantiate(_GlassSashLeafPrefab) as GameObject;
                        }
                        else if (gs._sashElementList[i]._sashType == SashType.ScreenSash)
                        {
                            targetObject = Instantiate(_ScreenSashLeafPrefab) as GameObject;
                        }
                        // If the element type is neither, no prefab is made. The error is logged
                        // and the whole rebuild returns, keeping the elements built so far and
                        // skipping the rest.
                        if (targetObject == null)
                        {
                            Debug.LogError("targetObject is null");
                            return;
                        }
                        targetObject.transform.SetParent(GlassSashObject.transform);
                        MeshFilter filter = targetObject.GetComponent<MeshFilter>();
                        // A new Mesh is made from the leaf's arrays on each rebuild. Vertices are
                        // assigned before triangles because Unity checks triangle indices against
                        // the current vertex count.
                        Mesh mesh = new Mesh();

                        mesh.vertices = sashLeaf.Vertices;
                        mesh.triangles = sashLeaf.Triangles;
                        mesh.uv = sashLeaf.UVS;
                        mesh.normals = sashLeaf.Normals;
                        filter.mesh = mesh;

                        // A MeshCollider is added only when the prefab lacks one.
                        MeshCollider mc = targetObject.GetComponent<MeshCollider>();
                        if (mc == null)
                        {
                            targetObject.AddComponent<MeshCollider>();
                        }

                        // Copies the local vertices into _vertices4World entry by entry, so that
                        // array must be at least as long as Vertices.
                        for (int j = 0; j < sashLeaf.Vertices.Length; j++)
                        {
                            sashLeaf._vertices4World[j] = sashLeaf.Vertices[j];
                        }
                        ///生成铝框
                        GameObject frameObject = new GameObject();
                        // A plain container named LeafFrame holds the bar objects and is stored on
                        // the leaf's frame model as its AttachObject.
                        frameObject.transform.SetParent(targetObject.transform);
                        frameObject.name = "LeafFrame";
                        sashLeaf._frame.AttachObject = frameObject;

                        // A null bar list skips the bars but still keeps the empty LeafFrame
                        // container.
                        if (sashLeaf._frame.FrameBarList != null)
                        {
                            sashLeaf._frame.FrameBarList.ForEach((x) =>
                            {
                                GameObject fbObject = Instantiate(_barPrefab) as GameObject;
                                // Each bar object is named after its bar position, and the same
                                // string goes to SelfManager.typeName.
                                fbObject.name = x._barPosition.ToString();
                                MeshFilter barfilter = fbObject.GetComponent<MeshFilter>();
                                Mesh barMesh = new Mesh();
                                barMesh.vertices = x.Vertices;
                                barMesh.triangles = x.Triangles;
                                barMesh.uv = x.UVS;
                                barMesh.normals = x.Normals;
                                barfilter.mesh = barMesh;

                                MeshCollider fbmc = fbObject.GetComponent<MeshCollider>();
                                if (fbmc == null)
                                {
                                    fbObject.AddComponent<MeshCollider>();
                                }
                                for (int j = 0; j < x.Vertices.Length; j++)
                                {
                                    x._vertices4World[j] = x.Vertices[j];
                                }
                                // The bar's offset is set while the bar has no parent, before it
                                // is moved under LeafFrame.
                                fbObject.transform.localPosition = x.PosOffset3M;
                                SelfManager ts = fbObject.GetComponent<SelfManager>();
                                ts.typeName = x._barPosition.ToString();
                                ts.Vertices4World = x._vertices4World;
                                ts.Vertices4 = x.Vertices4;
                                ts.ptNumber = x.Vertices4World.Length;
                                // Bars on a sash leaf report the sash root, not their leaf, as
                                // their owner.
                                ts.OwnGameObject = GlassSashObject;

                                fbObject.transform.SetParent(frameObject.transform);
                                x.AttachObject = fbObject;
                            });
                        }
                        // The leaf is placed at its offset inside the sash root. Its frame
                        // container is then set in world space at P1M3.
                        targetObject.transform.localPosition = sashLeaf.PosOffset3M;
                        frameObject.transform.position = sashLeaf.P1M3;
                        SelfManager s1 = targetObject.GetComponent<SelfManager>();
                        s1.Vertices4World = sashLeaf._vertices4World;
                        s1.Vertices4 = sashLeaf.Vertices4;
                        s1.ptNumber = sashLeaf.Vertices4World.Length;
                        s1.OwnGameObject = GlassSashObject;
                        /// 设置箭头
                        if (targetObject.transform.childCount > 0)
                        {
                            // The prefab's first child is treated as the arrow. Its world position
                            // is set to (0, 0, -0.001), and the leaf supplies the arrow mesh.
                            GameObject attachArrow = targetObject.transform.GetChild(0).gameObject;
                            sashLeaf.AttachArrow = attachArrow;
                            attachArrow.transform.position = new Vector3(0, 0, -0.001f);
                            MeshFilter arrowfilter = attachArrow.GetComponent<MeshFilter>();
                            arrowfilter.mesh = sashLeaf.GetArrowMesh();
                            // Renderer.material returns an instance owned by this renderer, so the
                            // texture change affects only this arrow.
                            Material material = attachArrow.GetComponent<MeshRenderer>().material;
                            Texture2D arrowTexture = null;
                            // The arrow texture is picked by open way. Any other value, such as
                            // None, loads nothing, and the prefab's own texture stays.
                            if (sashLeaf.LeafOpenWay == LeafOpenWay.LeftPush)
                            {
                                arrowTexture = (Texture2D)Resources.Load("Textures/Arrow/left");
                            }
                            else if (sashLeaf.LeafOpenWay == LeafOpenWay.RigthPush)
                            {
                                arrowTexture = (Texture2D)Resources.Load("Textures/Arrow/right");
                            }
                            else if (sashLeaf.LeafOpenWay == LeafOpenWay.LeftRigthPush)
                            {
                                arrowTexture = (Texture2D)Resources.Load("Textures/Arrow/leftright");
                            }
                            else if (sashLeaf.LeafOpenWay == LeafOpenWay.UpPush)
                            {
                                arrowTexture = (Texture2D)Resources.Load("Textures/Arrow/up");
                            }
                            else if (sashLeaf.LeafOpenWay == LeafOpenWay.DownPush)
                            {
                                arrowTexture = (Texture2D)Resources.Load("Textures/Arrow/down");
                            }
                            else if (sashLeaf.LeafOpenWay == LeafOpenWay.UpDownPush)
                            {
                                arrowTexture = (Texture2D)Resources.Load("Textures/Arrow/updown");
                            }
                            if (arrowTexture != null)
                            {
                                material.SetTexture("_MainTex", arrowTexture);

                            }
                        }

                        sashLeaf.AttachObject = targetObject;
                        // PathWay is added to local z after the offset, so leaves on different
                        // tracks sit at different depths; DoSashTweenMove sorts by this same
                        // value.
                        targetObject.transform.localPosition += new Vector3(0, 0, sashLeaf.PathWay);
                    }
                    else if (gs._sashElementList[i]._sashLeaf.TypeName == "ScreenLeaf")
                    {
                        // This branch repeats the leaf and bar build. In addition it fills the
                        // OpenWay child and applies the stored rotation.
                        var ScreenLeaf = (ScreenLeaf)gs._sashElementList[i]._sashLeaf;
                        GameObject targetObject = Instantiate(_screenLeafPrefab) as GameObject;
                        targetObject.name = "ScreenLeaf";
                        MeshFilter filter = targetObject.GetComponent<MeshFilter>();
                        Mesh mesh = new Mesh();

                        mesh.vertices = ScreenLeaf.Vertices;
                        mesh.triangles = ScreenLeaf.Triangles;
                        mesh.uv = ScreenLeaf.UVS;
                        mesh.normals = ScreenLeaf.Normals;
                        filter.mesh = mesh;

                        MeshCollider mc = targetObject.GetComponent<MeshCollider>();
                        if (mc == null)
                        {
                            targetObject.AddComponent<MeshCollider>();
                        }
                        for (int j = 0; j < ScreenLeaf.Vertices.Length; j++)
                        {
                            ScreenLeaf._vertices4World[j] = ScreenLeaf.Vertices[j];
                        }
                        ///生成铝框
                        GameObject frameObject = new GameObject();
                        frameObject.transform.SetParent(targetObject.transform);
                        frameObject.name = "LeafFrame";
                        ScreenLeaf._frame.AttachObject = frameObject;

                        if (ScreenLeaf._frame.FrameBarList != null)
                        {
                            ScreenLeaf._frame.FrameBarList.ForEach((x) =>
                            {
                                GameObject fbObject = Instantiate(_barPrefab) as GameObject;
                                fbObject.name = x._barPosition.ToString();
                                MeshFilter barfilter = fbObject.GetComponent<MeshFilter>();
                                Mesh barMesh = new Mesh();
                                barMesh.vertices = x.Vertices;
                                barMesh.triangles = x.Triangles;
                                barMesh.uv = x.UVS;
                                barMesh.normals = x.Normals;
                                barfilter.mesh = barMesh;

                                MeshCollider fbmc = fbObject.GetComponent<MeshCollider>();
                                if (fbmc == null)
                                {
                                    fbObject.AddComponent<MeshCollider>();
                                }
                                for (int j = 0; j < x.Vertices.Length; j++)
                                {
                                    x._vertices4World[j] = x.Vertices[j];
                                }
                                fbObject.transform.localPosition = x.PosOffset3M;
                                SelfManager ts = fbObject.GetComponent<SelfManager>();
                                ts.typeName = x._barPosition.ToString();
                                ts.Vertices4World = x._vertices4World;
                                ts.Vertices4 = x.Vertices4;
                                ts.ptNumber = x.Vertices4World.Length;
                                // Here the bars report the screen leaf itself as their owner.
                                ts.OwnGameObject = targetObject;

                                fbObject.transform.SetParent(frameObject.transform);
                                x.AttachObject = fbObject;
                            });
                        }
                        targetObject.transform.localPosition = ScreenLeaf.PosOffset3M;
                        frameObject.transform.position = ScreenLeaf.P1M3;
                        SelfManager s1 = targetObject.GetComponent<SelfManager>();
                        s1.Vertices4World = ScreenLeaf._vertices4World;
                        s1.Vertices4 = ScreenLeaf.Vertices4;
                        s1.ptNumber = ScreenLeaf.Vertices4World.Length;
                        s1.OwnGameObject = targetObject;
                        ///开启方向
                        for (int j = 0; j < targetObject.transform.childCount; j++)
                        {
                            // Only children named OpenWay get the open-way mesh, which is given
                            // vertices and triangles only.
                            if (targetObject.transform.GetChild(j).gameObject.name == "OpenWay")
                            {
                                var childobj = targetObject.transform.GetChild(j).gameObject;
                                // The local x is kept, and z comes from the helper based on the
                                // object's name, which here is always "OpenWay".
                                childobj.transform.localPosition = new Vector3(childobj.transform.localPosition.x, childobj.transform.localPosition.y, VirtualCCHelper.GetZValue(childobj.name));
                                MeshFilter fbFilter = childobj.GetComponent<MeshFilter>();
                                Mesh fbMesh = new Mesh();
                                fbMesh.vertices = ScreenLeaf.OpenWayFrameVertices;
                                fbMesh.triangles = ScreenLeaf.OpenWayTriangles;
                                fbFilter.mesh = fbMesh;
                                SelfManager ch = childobj.GetComponent<SelfManager>();
                                ch.Vertices4World = ScreenLeaf.OpenWayVertices4World;
                                ch.Vertices4 = ScreenLeaf.OpenWayVertices4;
                                ch.ptNumber = ScreenLeaf.OpenWayPtLength;
                                // FullLine is 0 when the open way's underlying integer value is
                                // below 6, and 1 otherwise.
                                ch.FullLine = (int)ScreenLeaf.LeafOpenWay < 6 ? 0 : 1;
                            }
                        }
                        // The screen leaf is parented last, after its pose and children have been
                        // set up.
                        targetObject.transform.SetParent(GlassSashObject.transform);
                        ScreenLeaf.AttachObject = targetObject;
                        // Applies the stored Angle, so a rebuild keeps any angle left on the
                        // model, for example by DoSpecialSashTweenMove.
                        VirtualCCHelper.SetLeafRotation(targetObject, ScreenLeaf.LeafOpenWay, ScreenLeaf.Angle);
                    }
                } // eof for
            }
        }

        /// <summary>
        /// Rebuilds a ScreenSash with the same clear and ReCalSash steps as UpdateGlassSash. Every
        /// element is cast straight to SashLeaf and built from the screen-sash-leaf prefab, without
        /// a TypeName check and without a ScreenLeaf branch.
        /// </summary>
        private void UpdateScreenSash()
        {
            for (int i = _baseSash.AttachObject.transform.childCount - 1; i >= 0; i--)
            {
                var obj = _baseSash.AttachObject.transform.GetChild(i).gameObject;
                Destroy(obj);
            }
            _baseSash.ReCalSash();
            //生成铝窗 梃  铝框  玻璃          
            var gs = _baseSash as ScreenSash;
            var ScreenSashObject = _baseSash.AttachObject;

            if (gs != null)
            {
                for (int i = 0; i < gs._sashElementList.Count; i++)
                {
                    var SashLeaf = (SashLeaf)gs._sashElementList[i]._sashLeaf;
                    GameObject targetObject = Instantiate(_ScreenSashLeafPrefab) as GameObject;
                    // Same guard as the glass path: on a null instance the error is logged and the
                    // rebuild stops.
                    if (targetObject == null)
                    {
                        Debug.LogError("targetObject is null");
                        return;
                    }
                    targetObject.transform.SetParent(ScreenSashObject.transform);
                    MeshFilter filter = targetObject.GetComponent<MeshFilter>();
                    Mesh mesh = new Mesh();

                    mesh.vertices = SashLeaf.Vertices;
                    mesh.triangles = SashLeaf.Triangles;
                    mesh.uv = SashLeaf.UVS;
                    mesh.normals = SashLeaf.Normals;
                    filter.mesh = mesh;

                    MeshCollider mc = targetObject.GetComponent<MeshCollider>();
                    if (mc == null)
                    {
                        targetObject.AddComponent<MeshCollider>();
                    }

                    for (int j = 0; j < SashLeaf.Vertices.Length; j++)
                    {
                        SashLeaf._vertices4World[j] = SashLeaf.Vertices[j];
                    }
                    ///生成铝框
                    GameObject frameObject = new GameObject();
                    frameObject.transform.SetParent(targetObject.transform);
                    frameObject.name = "LeafFrame";
                    SashLeaf._frame.AttachObject = frameObject;

                    if (SashLeaf._frame.FrameBarList != null)
                    {
                        SashLeaf._frame.FrameBarList.ForEach((x) =>
                        {
                            GameObject fbObject = Instantiate(_barPrefab) as GameObject;
                            fbObject.name = x._barPosition.ToString();
                            MeshFilter barfilter = fbObject.GetComponent<MeshFilter>();
                            Mesh barMesh = new Mesh();
                            barMesh.vertices = x.Vertices;
                            barMesh.triangles = x.Triangles;
                            barMesh.uv = x.UVS;
                            barMesh.normals = x.Normals;
                            barfilter.mesh = barMesh;

                            MeshCollider fbmc = fbObject.GetComponent<MeshCollider>();
                            if (fbmc == null)
                            {
                                fbObject.AddComponent<MeshCollider>();
                            }
                            for (int j = 0; j < x.Vertices.Length; j++)
                            {
                                x._vertices4World[j] = x.Vertices[j];
                            }
                            fbObject.transform.localPosition = x.PosOffset3M;
                            SelfManager ts = fbObject.GetComponent<SelfManager>();
                            ts.typeName = x._barPosition.ToString();
                            ts.Vertices4World = x._vertices4World;
                            ts.Vertices4 = x.Vertices4;
                            ts.ptNumber = x.Vertices4World.Length;
                            // As in the glass path, the bars name the sash root as their owner.
                            ts.OwnGameObject = ScreenSashObject;

                            fbObject.transform.SetParent(frameObject.transform);
                            x.AttachObject = fbObject;
                        });
                    }
                    targetObject.transform.localPosition = SashLeaf.PosOffset3M;
                    frameObject.transform.position = SashLeaf.P1M3;
                    SelfManager s1 = targetObject.GetComponent<SelfManager>();
                    s1.Vertices4World = SashLeaf._vertices4World;
                    s1.Vertices4 = SashLeaf.Vertices4;
                    s1.ptNumber = SashLeaf.Vertices4World.Length;
                    s1.OwnGameObject = ScreenSashObject;
                    /// 设置箭头
                    if (targetObject.transform.childCount > 0)
                    {
                        GameObject attachArrow = targetObject.transform.GetChild(0).gameObject;
                        SashLeaf.AttachArrow = attachArrow;
                        attachArrow.transform.position = new Vector3(0, 0, -0.001f);
                        MeshFilter arrowfilter = attachArrow.GetComponent<MeshFilter>();
                        arrowfilter.mesh = SashLeaf.GetArrowMesh();
                        Material material = attachArrow.GetComponent<MeshRenderer>().material;
                        Texture2D arrowTexture = null;
                        if (SashLeaf.LeafOpenWay == LeafOpenWay.LeftPush)
                        {
                            arrowTexture = (Texture2D)Resources.Load("Textures/Arrow/left");
                        }
                        else if (SashLeaf.LeafOpenWay == LeafOpenWay.RigthPush)
                        {
                            arrowTexture = (Texture2D)Resources.Load("Textures/Arrow/right");
                        }
                        else if (SashLeaf.LeafOpenWay == LeafOpenWay.LeftRigthPush)
                        {
                            arrowTexture = (Texture2D)Resources.Load("Textures/Arrow/leftright");
                        }
                        else if (SashLeaf.LeafOpenWay == LeafOpenWay.UpPush)
                        {
                            arrowTexture = (Texture2D)Resources.Load("Textures/Arrow/up");
                        }
                        else if (SashLeaf.LeafOpenWay == LeafOpenWay.DownPush)
                        {
                            arrowTexture = (Texture2D)Resources.Load("Textures/Arrow/down");
                        }
                        else if (SashLeaf.LeafOpenWay == LeafOpenWay.UpDownPush)
                        {
                            arrowTexture = (Texture2D)Resources.Load("Textures/Arrow/updown");
                        }
                        if (arrowTexture != null)
                        {
                            material.SetTexture("_MainTex", arrowTexture);
                        }
                    }
                    SashLeaf.AttachObject = targetObject;
                    // Same depth offset by PathWay as in the glass path, which keeps the tween
                    // order and the depth in step.
                    targetObject.transform.localPosition += new Vector3(0, 0, SashLeaf.PathWay);
                }
            }
        }

        /// <summary>
        /// 设置窗型
        /// </summary>
        private void DoFrameTypeJoin(bool isOn, GameObject gameObject)
        {
            // Toggle handler. A call with isOn false returns at once, so only the toggle being
            // switched on changes the join type.
            if (!isOn) return;

            // The join type comes from the toggle GameObject's name. Any name other than the three
            // listed falls back to Straight45.
            if (gameObject.name == "Straight45")
                _baseSash.BarJoinType = BarJoinType.Straight45;
            else if (gameObject.name == "StraightH")
                _baseSash.BarJoinType = BarJoinType.StraightH;
            else if (gameObject.name == "StraightV")
                _baseSash.BarJoinType = BarJoinType.StraightV;
            else
                _baseSash.BarJoinType = BarJoinType.Straight45;
            // ReCal is followed only by Refresh. Unlike the slider and picker handlers, this does
            // not call UpdateSash, so the 3D leaf objects are not rebuilt here.
            _baseSash.ReCal();
            Refresh();
        }
    }
}
