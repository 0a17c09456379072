/*
 * Connects the frame-value panel to shared signals. OnRegister initialises the view and forwards
 * its submit parameter to the create signal. It also cancels the panel when the background-clicked
 * signal fires and submits it when the return signal fires. The view's submit and cancel return
 * early while the panel is inactive, so these shared signals change nothing while it is hidden.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views {

    /// <summary>
    /// 对面框架，控制板中介器类
    /// </summary>
    public class CCSHUIFrameValueMediator : strange.extensions.mediation.impl.Mediator {
        public CCSHUIFrameValueMediator() {
        }

        /// <summary>
        /// 【框架】控制板视图
        /// </summary>
        [CCInject]
        public CCSHUIFrameValueView uiFrameValue { get; set; }

        /// <summary>
        /// 创建指令信号
        /// </summary>
        [CCInject]
        public MS_AnyCommandCtr ms_Create { get; set; }

        /// <summary>
        /// 背景点击信号
        /// </summary>
        [CCInject]
        public MS_AnyBackgroundClicked ms_BackgroundClicked { get; set; }

        /// <summary>
        /// 撤销指令
        /// </summary>
        [CCInject]
        public MS_AnyReturn ms_Return { get; set; }

        public override void OnRegister() {
            // Init runs first, wiring the view's buttons and parking it off-screen before any
            // signal can reach it.
            this.uiFrameValue.Init();
            //添加侦听交互
            this.uiFrameValue.ClickSignal.AddListener(this.DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        /// <summary>
        /// 执行按下撤销按钮后所产生的结果
        /// </summary>
        private void DoReturn() {
            // The return signal commits whatever value is currently typed, through the same path
            // and closing guard as the submit button.
            this.uiFrameValue.OnSubmitButtonClick();
        }

        /// <summary>
        /// 作为点击到背景板后的执行事件
        /// </summary>
        private void DoClickBackground() {
            uiFrameValue.OnCancelButtonClick();
        }

        /// <summary>
        /// 作为视图接收后如何快速发送到其他对象
        /// </summary>
        /// <param name="parameter"></param>
        private void DoClick(UIAnyFrameParameter parameter) {
            ms_Create.Dispatch(parameter);
        }
    }
}
