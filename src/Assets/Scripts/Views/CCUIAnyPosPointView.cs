/*
 * Lets the user change the join type of each position point on a frame. It builds one UI row per
 * point from a prefab and keeps edits in a working list of UIPosItem until submit. SetFrame
 * rebuilds the rows and shows the frame's points, and each row reports changes through its
 * OnUpdateAnyBarJoinTypeEvent, which updates the matching UIPosItem. Submit dispatches the frame's
 * current join types as PreData and the working list as CurrentData, while Cancel dispatches
 * nothing. Both then hide the points, unsubscribe and destroy the rows, slide the panel off-screen
 * and hide it with the shared background.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views {

    /// <summary>
    /// Working copy of one position point: its index, the row object created for it, and the join
    /// type chosen in that row, which may differ from the frame's value until submit.
    /// </summary>
    public class UIPosItem {
        public int index;
        public GameObject attachObject;
        public AnyBarJoinType anyBarJoinType;

        public UIPosItem(int index, GameObject attachObject, AnyBarJoinType anyBarJoinType) {
            this.index = index;
            this.attachObject = attachObject;
            this.anyBarJoinType = anyBarJoinType;
        }
    }

    public class CCUIAnyPosPointView : strange.extensions.mediation.impl.View {


        /// <summary>
        /// Loaded once in Init from Resources and instantiated per point by SetFrame, so Init has
        /// to run first; Init also creates uiPosItemList, which SetFrame clears.
        /// </summary>
        private Object _posItemUIPrefab;
        public GameObject ItemGroup;

        public GameObject SubmitObject;
        public GameObject CancelObject;
        private GameObject backGround;
        private List<UIPosItem> uiPosItemList;

        private Button _submitButton;
        private Button _cancelButtom;

        private FrameBase frame;
        private SHCommandType type = SHCommandType.Update_AnyPosPoint;
        private bool _closing;
        private void OnEnable() {
            _closing = false;
        }
        public Signal<UIAnyPosPointParameter> ClickSignal = new Signal<UIAnyPosPointParameter>();


        private void Awake() {
            VirtualSunHouseHelper.ModiPosPointObject = gameObject;
        }

        internal void Init() {
            backGround = VirtualSunHouseHelper.BackgroundPanel;

            uiPosItemList = new List<UIPosItem>();

            _posItemUIPrefab = Resources.Load("Prefab/AnyFrame/UI/UIPosPointItem", typeof(GameObject));


            _submitButton = SubmitObject.GetComponent<Button>();
            if (_submitButton != null) {
                _submitButton.onClick.AddListener(OnSubmitButtonClick);
            }

            _cancelButtom = CancelObject.GetComponent<Button>();
            if (_cancelButtom != null) {
                _cancelButtom.onClick.AddListener(OnCancelButtonClick);
            }

            var rect = GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.01f, false);
            rect.OnComplete(() => {
                gameObject.SetActive(false);
            });
        }

        public void OnSubmitButtonClick() {
            if (!gameObject.activeInHierarchy || _closing) {
                return;
            }

            UIAnyPosPointParameter para = new UIAnyPosPointParameter();
            para.cmdType = type;
            para.Frame = frame;


            List<UIPosItemPara> prePosItemParaList = new List<UIPosItemPara>();
            // PreData snapshots the join types stored on the frame right now, while CurrentData
            // comes from the rows' working copies.
            frame.PosPointList.ForEach(item => {
                prePosItemParaList.Add(new UIPosItemPara(item.Index, item.AnyBarJoinType));
            });
            List<UIPosItemPara> nowPosItemParaList = new List<UIPosItemPara>();
            uiPosItemList.ForEach(item => {
                nowPosItemParaList.Add(new UIPosItemPara(item.index, item.anyBarJoinType));
            });
            para.PreData.PosItemParaList = prePosItemParaList;
            para.CurrentData.PosItemParaList = nowPosItemParaList;
            para.TargetID = VirtualSunHouseHelper.GetTargetID(frame);

            _closing = true;
            ClickSignal.Dispatch(para);
            // Points are hidden and rows removed right after dispatch; each row's event handler is
            // detached before the rows are destroyed.
            SetPosPointMode(false);
            CleanUIPosPointItem();

            var rect = GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f, false);
            rect.OnComplete(() => {
                backGround.SetActive(false);
                gameObject.SetActive(false);
            });
        }

        public void OnCancelButtonClick() {
            if (!gameObject.activeInHierarchy) {
                return;
            }
            _closing = true;
            // Nothing is dispatched, so the frame keeps its join types; the working list is
            // rebuilt on the next SetFrame.
            Refresh();
            SetPosPointMode(false);
            CleanUIPosPointItem();
            var rect = GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f, false);
            rect.OnComplete(() => {
                backGround.SetActive(false);
                gameObject.SetActive(false);
            });
        }

        public void SetFrame(FrameBase _frame) {
            frame = _frame;
            // Steps run in this order: old rows go, one new row per frame point is created and
            // subscribed, and then the frame's points are switched to shown.
            uiPosItemList.Clear();
            CleanUIPosPointItem();
            InitUIPosPointItem();
            SetPosPointMode(true);
        }

        private void CleanUIPosPointItem() {
            uiPosItemList.ForEach(item=>{
                if (item.attachObject != null) {
                    UIPosPointItemData data = item.attachObject.GetComponent<UIPosPointItemData>();
                    data.OnUpdateAnyBarJoinTypeEvent -= UiPosPoingItemData_OnUpdateAnyBarJoinTypeEvent;
                }
            });
            // Children are destroyed from the last index down. Object.Destroy takes effect at the
            // end of the frame, and uiPosItemList itself is not cleared here.
            for (int i = ItemGroup.transform.childCount - 1; i >= 0; i--) {
                GameObject.Destroy(ItemGroup.transform.GetChild(i).gameObject);
            }
        }

        private void InitUIPosPointItem() {
            frame.PosPointList.ForEach(item=>{
                var itemObject = GameObject.Instantiate(_posItemUIPrefab) as GameObject;
                itemObject.name = "Item-" + item.Index.ToString();
                itemObject.transform.SetParent(ItemGroup.transform);
                //调用Data脚本初始化该item的参数信息
                var itemData = itemObject.GetComponent<UIPosPointItemData>();
                itemData.SetData(frame, item.Index);
                itemData.OnUpdateAnyBarJoinTypeEvent += UiPosPoingItemData_OnUpdateAnyBarJoinTypeEvent;
                uiPosItemList.Add(new UIPosItem(item.Index, itemObject, item.AnyBarJoinType));
            } );
        }

        private void UiPosPoingItemData_OnUpdateAnyBarJoinTypeEvent(int _index, AnyBarJoinType _anyBarJoinType) {
            Debug.Log("Update Index=" + _index + "      type=" + _anyBarJoinType.ToString());
            // Find returns the first entry with that index; an index with no entry is ignored.
            var item = uiPosItemList.Find(i => i.index == _index);
            if (item != null) {
                item.anyBarJoinType = _anyBarJoinType;
            }
        }

        public void Refresh() {
            if (frame == null) {
                return;
            }
            
        }

        private void SetPosPointMode(bool _isShow) {
            if (frame == null) {
                return;
            }
            // The flag is set on the frame before each point's SetShowMode is called.
            frame.PosPointShowFlag = _isShow;
            frame.PosPointList.ForEach(item=>{
                item.SetShowMode();
            });
        }
    }
}
