/*
 * Generic command button. A click writes the view's serialized type into VirtualCCHelper.CmdType
 * and dispatches a BaseParameter carrying only that type. For Undo, Redo and Delete it first fires
 * ResetDrawTool, so listeners cancel drawing before the command goes out.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using strange.extensions.signal.impl;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using DG.Tweening;

namespace Assets.Scripts.Views
{
    public class CCOpeEleView : View
    {

        private Button button = null;
        /// <summary>
        /// Set per button instance in the inspector.
        /// </summary>
        public CommandType type;
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        public Signal ResetDrawTool = new Signal();

        internal void Init()
        {
            button = GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnButtonClick);
            }
        }

        private void OnButtonClick()
        {
            VirtualCCHelper.CmdType = type;
            BaseParameter para = new BaseParameter();
            para.type = type;
            if (type == CommandType.Undo ||
                type == CommandType.Redo ||
                type == CommandType.Delete)
            {
                //通知绘图工具，取消绘图
                ResetDrawTool.Dispatch();
            }
            ClickSignal.Dispatch(para);
        }
    }
}
