/*
 * Relays the operation view's events into the command signals. OnRegister first initialises the
 * injected view, then subscribes three handlers. Frame clicks reach the create signal after a
 * short coroutine delay, ordinary clicks reach it at once, and save requests go to the save
 * signal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Views {

    /// <summary>
    /// 操作视图中介器类
    /// </summary>
    public class CCOpeEleSunHouseMediator : strange.extensions.mediation.impl.Mediator {

        public CCOpeEleSunHouseMediator() {
        }

        /// <summary>
        /// 操作型视图
        /// </summary>
        [CCInject]
        public CCOpeEleSunHouseView ccOpeEleSumHouseView { get; set; }

        /// <summary>
        /// 模拟创建指令
        /// </summary>
        [CCInject]
        public MS_AnyCommandCtr ms_Create { get; set; }

        /// <summary>
        /// 模拟保存指令
        /// </summary>
        [CCInject]
        public MS_AnySave ms_AnySave { get; set; }

        public override void OnRegister() {
            // 初始界面调用
            this.ccOpeEleSumHouseView.Init();

            this.ccOpeEleSumHouseView.FrameClickSignal.AddListener(this.DoClick);

            // 添加侦听
            this.ccOpeEleSumHouseView.ClickSignal.AddListener(this.DoUpdate);
            this.ccOpeEleSumHouseView.SaveSignal.AddListener(DoSave);
        }

        private void DoClick(AnyBaseParameter paramterObj) {
            // The dispatch is deferred to a coroutine on this mediator, so it happens a moment
            // after the click instead of inside it.
            StartCoroutine(SendFrameSignal(paramterObj));
        }

        /// <summary>
        /// 作为视图接收后如何快速发送到其他对象
        /// </summary>
        /// <param name="parameter"></param>
        private void DoUpdate(UIAnyFrameParameter parameter) {
            this.ms_Create.Dispatch(parameter);
        }

        private void DoSave() {
            ms_AnySave.Dispatch();
        }

        private IEnumerator SendFrameSignal(AnyBaseParameter paramterObj) {
            // Waits 0.1 seconds of scaled game time before forwarding, unlike DoUpdate, which
            // forwards at once.
            yield return new WaitForSeconds(0.1f);

            this.ms_Create.Dispatch(paramterObj);
            yield return null;
        }
    }
}
