// Stand-in for FairyGUI's UIPanel (the FairyGUI plug-in isn't in the repository).
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// A component that shows a package's component in the scene on its GameObject. The UI is made
    /// by CreateUI, or when first asked for once packageName and componentName are set (the
    /// package is added from "UI/&lt;packageName&gt;" if it isn't yet).
    /// </summary>
    public class UIPanel : MonoBehaviour
    {
        public string packageName;
        public string componentName;

        Container _container;
        GComponent _ui;
        bool _creating;

        public Container container
        {
            get { return _container ?? (_container = new Container(gameObject)); }
        }

        public GComponent ui
        {
            get
            {
                if (_ui == null && !_creating && !string.IsNullOrEmpty(packageName) && !string.IsNullOrEmpty(componentName))
                    CreateUI();
                return _ui;
            }
        }

        public void CreateUI()
        {
            if (_ui != null)
            {
                _ui.Dispose();
                _ui = null;
            }
            _creating = true;
            try
            {
                if (UIPackage.GetByName(packageName) == null)
                    UIPackage.AddPackage("UI/" + packageName);
                _ui = (GComponent)UIPackage.CreateObject(packageName, componentName);
                if (_ui != null)
                    container.AddChild(_ui.displayObject);
            }
            finally
            {
                _creating = false;
            }
        }

        /// <summary>Draw order among panels; nothing is drawn here.</summary>
        public void SetSortingOrder(int value, bool apply)
        {
        }

        /// <summary>How the pointer hits the panel; there is no pointer input here.</summary>
        public void SetHitTestMode(HitTestMode value)
        {
        }

        void OnDestroy()
        {
            if (_ui != null)
            {
                _ui.Dispose();
                _ui = null;
            }
        }
    }
}
