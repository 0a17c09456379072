/*
 * Turns a button click into a command. It sets the shared command mode and builds a parameter
 * holding only the command type. It dispatches that parameter for the mediator to forward. Undo,
 * Redo and Delete also request a tool reset first.
 */
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCSHOpeEleView : View
    {
        Button button;
        public SHCommandType type;

        public Signal<AnyBaseParameter> ClickSignal = new Signal<AnyBaseParameter>();
        public Signal ResetDrawTool = new Signal();

        internal void Init()
        {
            button = GetComponent<UnityEngine.UI.Button>();
            if (button != null)
                button.onClick.AddListener(OnButtonClick);
        }

        private void OnButtonClick()
        {
            VirtualSunHouseHelper.CmdType = type;
            AnyBaseParameter anyBasePara = new AnyBaseParameter();
            anyBasePara.cmdType = type;

            // The reset is dispatched before ClickSignal, so tool highlights are cleared before
            // the command itself goes out.
            if (type == SHCommandType.Undo || type == SHCommandType.Redo || type == SHCommandType.Delete)
                ResetDrawTool.Dispatch();

            ClickSignal.Dispatch(anyBasePara);
        }
    }
}
