/*
 * Provides a slide-out panel that edits the holes of a Glass. SetGlass copies its circle and
 * rectangle holes into working lists, Refresh rebuilds one prefab row per hole with a delete
 * button, and the add-hole sub-panel appends new holes built from typed offsets and sizes. Submit
 * packs the working lists and the glass's original lists into a UIGlassParameter, dispatches it on
 * ClickSignal and slides the panel off screen; cancel slides out without dispatching. Init must
 * run first, and SetGlass must precede Refresh and submit, since both use the working lists.
 */
using Assets.Scripts.Signals;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using System.Collections.Generic;
using DG.Tweening;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    public class CCUIGlassView : strange.extensions.mediation.impl.View
    {
        /// <summary>
        /// 添加孔面板
        /// </summary>
        public GameObject AddHolePanel;
        public GameObject RectInfoPanel;
        public GameObject CircleInfoPanel;
        /// <summary>
        /// 孔类型选择图：长方形
        /// </summary>
        public Toggle RectToggle;
        public Toggle CircleToggle;
        /// <summary>
        /// Loaded from Resources in Init; Refresh instantiates one copy per listed hole of the
        /// matching type.
        /// </summary>
        UnityEngine.Object rectHolePrefab;
        UnityEngine.Object circleHolePrefab;
        public Button AddHoleSubmitButton;
        public Button AddHoleCancelButtom;
        public Button AddHoleBtn;

        /// <summary>
        /// 确认按钮
        /// </summary>
        public Button SubmitButton;
        /// <summary>
        /// 取消按钮
        /// </summary>
        public Button CancelButtom;

        public GameObject BackGround;

        /// <summary>
        /// Parent of the hole rows; Refresh destroys all its children before adding new ones.
        /// </summary>
        public GameObject ItemGroup;

        /// <summary>
        /// Add-hole inputs typed in millimetres; Radius is read for circles, Width and Height for
        /// rectangles, the offsets for both.
        /// </summary>
        public InputField OffsetX, OffsetY;
        public InputField Width, Height, Radius;

        /// <summary>
        /// 玻纤垫
        /// </summary>
        Glass glass;
        /// <summary>
        /// Working copies made by SetGlass; adds and deletes change only these until a submit
        /// passes them on.
        /// </summary>
        List<CircleHole> circleHoleList;
        List<RectangleHole> rectHoleList;
        /// <summary>
        /// 类型
        /// </summary>
        CommandType type = CommandType.Update_Glass;
        /// <summary>
        /// Set when submit or cancel starts the slide-out so a repeated submit returns at the
        /// guard; OnEnable clears it when the panel is shown again.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        public Signal<UIGlassParameter> ClickSignal = new Signal<UIGlassParameter>();

        /// <summary>
        /// 当前选择的孔类型
        /// </summary>
        int currentType = -1;

        /// <summary>
        /// The toggle listeners keep currentType and the visible info panel in step; the add-hole
        /// panel starts hidden.
        /// </summary>
        internal void Init()
        {

            rectHolePrefab = Resources.Load("Prefab/UI/RectItem", typeof(GameObject));
            circleHolePrefab = Resources.Load("Prefab/UI/CircleItem", typeof(GameObject));
            RectToggle.onValueChanged.AddListener(OnValChangedRect);
            CircleToggle.onValueChanged.AddListener(OnValChangedCircle);
            AddHoleBtn.onClick.AddListener(DoOpenAddHolePanel);
            SubmitButton.onClick.AddListener(OnSubmitButtonClick);
            CancelButtom.onClick.AddListener(OnCancelButtonClick);
            AddHoleSubmitButton.onClick.AddListener(OnAddHoleSubmitButtonClick);
            AddHoleCancelButtom.onClick.AddListener(OnAddHoleCancelButtonClick);
            AddHolePanel.SetActive(false);

        }

        private void OnAddHoleCancelButtonClick()
        {
            AddHolePanel.SetActive(false);
        }
        private void OnAddHoleSubmitButtonClick()
        {
            try
            {
                // currentType 0 builds a circle and 1 a rectangle; each input is multiplied by
                // 0.001, so 250 typed becomes 0.25. Any other value adds nothing but still closes
                // the panel.
                if (currentType == 0)
                {

                    var newCircle = new CircleHole(0, currentType, new Vector2(0.001f * float.Parse(OffsetX.text), 0.001f * float.Parse(OffsetY.text)), 0.001f * float.Parse(Radius.text));
                    circleHoleList.Add(newCircle);
                }
                else if (currentType == 1)
                {
                    var newRect = new RectangleHole(0, currentType, new Vector2(0.001f * float.Parse(OffsetX.text), 0.001f * float.Parse(OffsetY.text)), 0.001f * float.Parse(Width.text), 0.001f * float.Parse(Height.text));
                    rectHoleList.Add(newRect);
                }
                // Reached only when every parse succeeded; a FormatException jumps to the catch,
                // which logs it and leaves the panel open with its text intact.
                AddHolePanel.SetActive(false);
                Refresh();
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
        /// <summary>
        /// 打开添加孔信息界面
        /// </summary>
        private void DoOpenAddHolePanel()
        {
            AddHolePanel.SetActive(true);
            // Set directly because assigning isOn to a toggle that is already on raises no
            // onValueChanged, so OnValChangedRect would not run.
            currentType = 1;
            RectToggle.isOn = true;
        }

        private void OnValChangedRect(bool arg0)
        {
            // Only the event for turning on acts; turning off changes nothing.
            if (arg0)
            {
                currentType = 1;
                RectInfoPanel.SetActive(true);
                CircleInfoPanel.SetActive(false);

            }
        }

        private void OnValChangedCircle(bool arg0)
        {
            if (arg0)
            {
                currentType = 0;
                RectInfoPanel.SetActive(false);
                CircleInfoPanel.SetActive(true);
            }
        }

        public void OnSubmitButtonClick()
        {
            if (!gameObject.activeInHierarchy || _closing)
            {
                return;
            }

            UIGlassParameter parameter = new UIGlassParameter();
            parameter.type = type;
            parameter.Glass = glass;
            parameter.CircleHoleList = circleHoleList;
            parameter.RectHoleList = rectHoleList;
            // The pre lists are the glass's own lists, unchanged by the edits because SetGlass
            // worked on copies; the hole objects themselves are shared by both.
            parameter.PreCircleHoleList = glass.CircleHoleList;
            parameter.PreRectHoleList = glass.RectHoleList;

            // Stays -1 when no map entry holds this glass; with no break, the last matching key
            // enumerated wins.
            parameter.TargetID = -1;
            foreach (var item in VirtualCCHelper.ReleationMap)
            {
                var target = item.Value as Glass;
                if (target != null && target == glass)
                {
                    parameter.TargetID = item.Key;
                }
            }

            // Set before dispatch so a listener that calls submit again returns at the guard.
            _closing = true;
            ClickSignal.Dispatch(parameter);

            //运动动画            
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10f, 0.5f).OnComplete(() =>
            {
                // Runs after the 0.5 s slide to Screen.width plus half the panel width plus 10;
                // only then are the background and panel deactivated.
                BackGround.SetActive(false);
                gameObject.SetActive(false);
            });
        }


        /// <summary>
        /// 取消点击事件
        /// </summary>
        public void OnCancelButtonClick()
        {
            // Nothing is dispatched, and the working lists keep their edits until the next
            // SetGlass replaces them; _closing is not checked here.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            _closing = true;

            //运动动画            
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10f, 0.5f).OnComplete(() =>
             {
                 BackGround.SetActive(false);
                 gameObject.SetActive(false);
             });
        }
        /// <summary>
        /// ToList gives new lists holding the same hole objects, so adding or removing holes in the
        /// panel leaves the glass's own lists as they were.
        /// </summary>
        public void SetGlass(Glass _glass)
        {
            glass = _glass;

            circleHoleList = glass.CircleHoleList.ToList();
            rectHoleList = glass.RectHoleList.ToList();
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh()
        {

            //销毁之前的
            for (int i = ItemGroup.transform.childCount - 1; i >= 0; i--)
            {
                // Children are destroyed from last to first; Destroy takes effect at the end of
                // the frame, after the new rows have been added.
                Destroy(ItemGroup.transform.GetChild(i).gameObject);
            }

            //显示最新的
            //圆形
            circleHoleList.ForEach(x =>
            {
                // IndexOf returns the first matching position, which is this item's own position
                // unless the same hole object appears twice; the index is captured for the delete
                // button.
                var index = circleHoleList.IndexOf(x);
                // Only holes whose HoleType is 0 get a row; others stay in the list and still
                // count toward indices.
                if (x.HoleType == 0)
                {
                    var newItem = Instantiate(circleHolePrefab as GameObject) as GameObject;
                    newItem.transform.SetParent(ItemGroup.transform);
                    {
                        GameObject obj = newItem.transform.Find("Type").gameObject;
                        if (obj != null)
                        {
                            Text t = obj.GetComponent<Text>();
                            if (t != null)
                            {
                                t.text = "类型:圆形";
                            }
                        }
                    }
                    {
                        GameObject obj = newItem.transform.Find("OffsetX").gameObject;
                        if (obj != null)
                        {
                            Text t = obj.GetComponent<Text>();
                            if (t != null)
                            {
                                // Shown through RoundMM on the millimetre properties, while the
                                // add panel passes typed millimetres scaled by 0.001 to the
                                // constructors.
                                t.text = "水平偏移:" + VirtualCCHelper.RoundMM(x.OffsetMM.x);
                            }
                        }
                    }
                    {
                        GameObject obj = newItem.transform.Find("OffsetY").gameObject;
                        if (obj != null)
                        {
                            Text t = obj.GetComponent<Text>();
                            if (t != null)
                            {
                                t.text = "垂直偏移:" + VirtualCCHelper.RoundMM(x.OffsetMM.y);
                            }
                        }
                    }
                    {
                        GameObject obj = newItem.transform.Find("Radius").gameObject;
                        if (obj != null)
                        {
                            Text t = obj.GetComponent<Text>();
                            if (t != null)
                            {
                                t.text = "半径:" + VirtualCCHelper.RoundMM(x.RadiusMM);
                            }
                        }
                    }

                    //按钮
                    {
                        Button button = newItem.GetComponentInChildren<Button>();
                        if (button != null)
                        {
                            // The captured index stays aligned because each delete calls Refresh,
                            // which rebuilds all rows with fresh indices.
                            button.onClick.AddListener(() =>
                              {
                                  DoDeleteCircleItem(index);
                              });
                        }
                    }
                }
            });
            //矩形
            rectHoleList.ForEach(x =>
            {
                var index = rectHoleList.IndexOf(x);
                // Rectangle rows follow the same pattern as circles, for HoleType 1 and with width
                // and height instead of radius.
                if (x.HoleType == 1)
                {
                    var newItem = Instantiate(rectHolePrefab as GameObject) as GameObject;
                    newItem.transform.SetParent(ItemGroup.transform);
                    {
                        GameObject obj = newItem.transform.Find("Type").gameObject;
                        if (obj != null)
                        {
                            Text t = obj.GetComponent<Text>();
                            if (t != null)
                            {
                                t.text = "类型:长方形";
                            }
                        }
                    }
                    {
                        GameObject obj = newItem.transform.Find("OffsetX").gameObject;
                        if (obj != null)
                        {
                            Text t = obj.GetComponent<Text>();
                            if (t != null)
                            {
                                t.text = "水平偏移:" + VirtualCCHelper.RoundMM(x.OffsetMM.x);
                            }
                        }
                    }
                    {
                        GameObject obj = newItem.transform.Find("OffsetY").gameObject;
                        if (obj != null)
                        {
                            Text t = obj.GetComponent<Text>();
                            if (t != null)
                            {
                                t.text = "垂直偏移:" + VirtualCCHelper.RoundMM(x.OffsetMM.y);
                            }
                        }
                    }
                    {
                        GameObject obj = newItem.transform.Find("Width").gameObject;
                        if (obj != null)
                        {
                            Text t = obj.GetComponent<Text>();
                            if (t != null)
                            {
                                t.text = "宽度:" + VirtualCCHelper.RoundMM(x.WidthMM);
                            }
                        }
                    }
                    {
                        GameObject obj = newItem.transform.Find("Height").gameObject;
                        if (obj != null)
                        {
                            Text t = obj.GetComponent<Text>();
                            if (t != null)
                            {
                                t.text = "高度:" + VirtualCCHelper.RoundMM(x.HeightMM);
                            }
                        }
                    }

                    //按钮
                    {
                        Button button = newItem.GetComponentInChildren<Button>();
                        if (button != null)
                        {
                            button.onClick.AddListener(() =>
                            {
                                DoDeleteRectItem(index);
                            });
                        }
                    }
                }
            });
        }

        private void DoDeleteCircleItem(int index)
        {
            if (circleHoleList != null)
            {
                // Removes by the index captured in Refresh, then rebuilds the rows so the
                // remaining buttons get new indices.
                circleHoleList.RemoveAt(index);
            }
            Refresh();
        }        
        private void DoDeleteRectItem(int index)
        {
            if (rectHoleList != null)
            {
                // Same as DoDeleteCircleItem, for the rectangle list.
                rectHoleList.RemoveAt(index);
            }
            Refresh();
        }
    }
}
