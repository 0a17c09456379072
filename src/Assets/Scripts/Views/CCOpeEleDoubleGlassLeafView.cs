/*
 * A button-driven view that makes its configured CommandType the active one by writing it to
 * VirtualCCHelper.CmdType when clicked. Init must run first to attach the handler, and an object
 * without a Button component gets no click handler at all.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCOpeEleDoubleGlassLeafView : View
    {
		private Object _doubleGlassLeafPrefab;
		private Button button;
		public CommandType type;

        public strange.extensions.signal.impl.Signal<DoubleLeafParameter> ClickSignal = new strange.extensions.signal.impl.Signal<DoubleLeafParameter>();
        internal void Init () {
			_doubleGlassLeafPrefab = Resources.Load("Prefab/DoubleGlassLeaf", typeof(GameObject));
			button = this.GetComponent<Button>();
            if (null != button) {
                this.button.onClick.AddListener(OnButtonClick);
            }
        }

        private void OnButtonClick()
        {
			VirtualCCHelper.CmdType = this.type;
        }
    }
}
