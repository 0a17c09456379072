/*
 * Exposes user settings backed by PlayerPrefs, each with a key constant and a default returned
 * when nothing is stored. Several setters do more than save. Line width and vertex scale dispatch
 * events through Core.App. Lighting changes the ambient colour and a named light. Shadows switch
 * the quality level. The glass setting swaps a material cubemap. VertexVisible lives only in
 * memory, and the constructor reapplies the stored glass setting to the material.
 */
using SunHouse.Event;
using UnityEngine;

namespace Assets.Scripts.App.Data
{
    public class SettingData
    {
        private const int DefaultPort = 9527;
        private const string Key = "port";

        private const float DefaultVertexScale = 1;
        private const string VertexScaleKey = "VertexScale";

        private const float DefaultBiaozhuLineWidth = 3;
        private const string BiaozhuLineWidthKey = "BiaozhuLineWidth";

        private const bool DefaultShowCacheTip = true;
        private const string ShowCacheTipKey = "ShowCacheTip";

        private const bool  DefaultGlassEnv = true;
        private const string GlassEnvKey = "GlassEnv";

        private const bool DefaultShadowSet = false;
        private const string EnableShadowKey = "EnableShadow";
        private const bool DefaultLightSet = true;
        private const string EnableLightKey = "EnableLight";
        /// <summary>
        /// Starts true on every construction, since it is never read from or written to
        /// PlayerPrefs.
        /// </summary>
        private bool _vertexVisible = true;

        public SettingData()
        {
            Init();
        }

        public bool VertexVisible
        {
            get => _vertexVisible;
            set
            {
                _vertexVisible = value;
                // The event carries the new value and is dispatched even when the value did not
                // change.
                Core.App.Dispatch(new VertexVisibleEvent(VertexVisibleEvent.Type.VertexVisible, _vertexVisible));
            }
        }

        public int GetPort()
        {
            // Returns 9527 when no port has been saved.
            return PlayerPrefs.GetInt(Key, DefaultPort);
        }
        public void SavePort(int port)
        {
            PlayerPrefs.SetInt(Key, port);
        }
        public float GetBiaozhuLineWidth()
        {
            return PlayerPrefs.GetFloat(BiaozhuLineWidthKey, DefaultBiaozhuLineWidth);
        }
        public void SaveBiaozhuLineWidth(float width)
        {
            PlayerPrefs.SetFloat(BiaozhuLineWidthKey, width);
            // The event carries no value, so listeners must read the width back with
            // GetBiaozhuLineWidth.
            Core.App.Dispatch(new LengthDimensionEvent(LengthDimensionEvent.Type.UpdateLineWidth));
        }

        public void SaveVertexScale(float scale)
        {
            PlayerPrefs.SetFloat(VertexScaleKey, scale);
            // Same pattern as the line width: listeners read the new scale through GetVertexScale.
            Core.App.Dispatch(new VertexEvent(VertexEvent.Type.ChangeScale));
        }

        public float GetVertexScale()
        {
            return PlayerPrefs.GetFloat(VertexScaleKey, DefaultVertexScale);
        }

        public void SetShowCacheTip(bool show)
        {
            PlayerPrefsExtension.SetBool(ShowCacheTipKey, show);
        }

        public bool GetShowCacheTip()
        {
            return PlayerPrefsExtension.GetBool(ShowCacheTipKey, DefaultShowCacheTip);
        }

        public void Init()
        {
            // Assigning the getter's result to itself runs the setter, which loads the cubemap
            // onto the glass material. On a first run the default true applies the daytime
            // texture.
            EnableGlassEnv = EnableGlassEnv;
        }

        public bool EnableLight
        {
            get => PlayerPrefsExtension.GetBool(EnableLightKey, DefaultLightSet);
            set {
                PlayerPrefsExtension.SetBool(EnableLightKey, value);
                // When on, ambient is a mid grey of 0.5735 per channel. When off, ambient is full
                // white while the light below is disabled.
                if (value) {
                    RenderSettings.ambientLight = new Color(0.5735f, 0.5735f, 0.5735f, 1f);
                }
                else {
                    RenderSettings.ambientLight = new Color(1f, 1f, 1f, 1f);
                }
                // The light is found by its exact object name on each set. If no such object
                // exists, only the ambient colour changes.
                var go = GameObject.Find("Directional light 60");
                if (go != null) {
                    var light = go.GetComponent<Light>();
                    light.enabled = value;
                }
            }
        }

        public bool EnableShadow
        {
            get => PlayerPrefsExtension.GetBool(EnableShadowKey, DefaultShadowSet);
            set
            {
                PlayerPrefsExtension.SetBool(EnableShadowKey, value);
                // Quality level 6 is used with shadows on and 7 with them off, so the result is
                // whatever those two project quality levels define.
                QualitySettings.SetQualityLevel(value ? 6 : 7);
            }
        }

        public bool EnableGlassEnv
        {
            get => PlayerPrefsExtension.GetBool(GlassEnvKey, DefaultGlassEnv);
            set
            {
                // Both assets are loaded from Resources on every set, and false clears the
                // cubemap. The change goes to the loaded material asset, so every object sharing
                // that material is affected.
                var texture = Resources.Load<Texture>("Skybox/Skybox/Cubemaps/daytime");
                var glassMat = Resources.Load<Material>("Materials/SunHouse/Mat_Glass");
                glassMat.SetTexture("_Cubemap", value ? texture : null);
                PlayerPrefsExtension.SetBool(GlassEnvKey, value);
            }
        }
    }
}
