/*
 * Draws a length dimension in 3D with Vectrosity as six VectorLines (two body lines, two alignment
 * lines and two arrow lines) plus a TextMesh label that shows the bean's length text followed by
 * "mm". Initialize must run once, with Bean set, before any other method that touches the lines or
 * the label. It creates them and then applies position, text, red colour, layer, automatic 3D
 * drawing and parenting in that order. Colour changes go through SetColor, which swaps textures at
 * once but sets the shader and colour over the next two scheduled frames; HighlightView switches
 * between green and red.
 */
using SunHouse.Bean;
using System;
using System.Collections.Generic;
using Vectrosity;

namespace SunHouse.View
{
    public partial class LengthDimensionView : BaseView, IDisposable
    {
        /// <summary>
        /// Source of the length text, which is read in Initialize.
        /// </summary>
        LengthDimensionBean bean;

        VectorLine startBodyLine;

        VectorLine endBodyLine;

        VectorLine leftAlign;

        VectorLine rightAlign;

        /// <summary>
        /// The label object, which also gets a BoxCollider in Initialize.
        /// </summary>
        UnityEngine.TextMesh textInput;

        VectorLine leftArrowLine;

        VectorLine rightArrowLine;

        public VectorLine StartBodyLine
        {
            get
            {
                return startBodyLine;
            }

            set
            {
                startBodyLine = value;
            }
        }

        public VectorLine EndBodyLine
        {
            get
            {
                return endBodyLine;
            }

            set
            {
                endBodyLine = value;
            }
        }

        public VectorLine LeftAlign
        {
            get
            {
                return leftAlign;
            }

            set
            {
                leftAlign = value;
            }
        }

        public VectorLine RightAlign
        {
            get
            {
                return rightAlign;
            }

            set
            {
                rightAlign = value;
            }
        }

        public LengthDimensionBean Bean
        {
            get
            {
                return bean;
            }

            set
            {
                bean = value;
            }
        }

        public VectorLine LeftArrowLine
        {
            get
            {
                return leftArrowLine;
            }

            set
            {
                leftArrowLine = value;
            }
        }

        public VectorLine RightArrowLine
        {
            get
            {
                return rightArrowLine;
            }

            set
            {
                rightArrowLine = value;
            }
        }

        public void Dispose()
        {
            UnityEngine.Object.DestroyObject(gameObject);
        }

        /// <summary>
        /// Assumes Initialize has created all six lines.
        /// </summary>
        internal void SetLineWidth(float v)
        {
            leftAlign.lineWidth = v;
            rightAlign.lineWidth = v;
            startBodyLine.lineWidth = v;
            endBodyLine.lineWidth = v;
            rightArrowLine.lineWidth=v;
            leftArrowLine.lineWidth = v;
        }

        protected override FairyGUI.GComponent GetUIInstance()
        {
            return null;
        }

        public void SetLengthText(string lengthText)
        {
            // Appends the unit, so "1200" is shown as "1200mm".
            textInput.text = lengthText + "mm";
        }

        public void TextLookAtCamera(bool isLookAt)
        {
            UnityEngine.Debug.LogError("is flow");
            var lookAtCamera = textInput.gameObject.GetComponent<Assets.Scripts.App.Module.Design.LookAtCamera>();
            // Enabling reuses an existing LookAtCamera component rather than adding a second one;
            // disabling keeps the component but turns it off, then calls UpdatePos.
            if (isLookAt)
            {
                if (lookAtCamera == null)
                {
                    textInput.gameObject.AddComponent<Assets.Scripts.App.Module.Design.LookAtCamera>();
                }
                else
                {

                    lookAtCamera.enabled=true;
                }
            }
            else
            {
                if (lookAtCamera != null)
                {
                    lookAtCamera.enabled=false;
                }

                UpdatePos();
            }
        }

        /// <summary>
        /// Only the label takes the given layer; every line is put on layer 0 whatever the argument
        /// is.
        /// </summary>
        public void SetLayer(int layer)
        {
            textInput.gameObject.layer = layer;
            startBodyLine.layer = 0;
            endBodyLine.layer = 0;
            leftAlign.layer = 0;
            rightAlign.layer = 0;
            leftArrowLine.layer = 0;
            rightArrowLine.layer = 0;
        }

        public void SetParent(UnityEngine.Transform parent)
        {
            // Lines are moved through their rectTransform and the label through its transform, so
            // all seven objects end up under the same parent.
            startBodyLine.rectTransform.SetParent(parent);
            endBodyLine.rectTransform.SetParent(parent);
            leftAlign.rectTransform.SetParent(parent);
            rightAlign.rectTransform.SetParent(parent);
            leftArrowLine.rectTransform.SetParent(parent);
            rightArrowLine.rectTransform.SetParent(parent);
            textInput.transform.SetParent(parent);
        }

        public void SetFontSize(int fontSize)
        {
            textInput.fontSize = fontSize;
        }

        public void SetColorIndex(int colorIndex)
        {
            // 0 gives black, 1 red and 2 green; any other index leaves the colour unchanged.
            switch (colorIndex)
            {
                case 0:
                    textInput.color = UnityEngine.Color.black;
                    break;
                case 1:
                    textInput.color = UnityEngine.Color.red;
                    break;
                case 2:
                    textInput.color = UnityEngine.Color.green;
                    break;
            }

        }

        public void SetEndCap(UnityEngine.Texture2D lineTex, UnityEngine.Texture2D capTex)
        {
            // Registers an end-cap style named "arrow" on VectorLine from the given line and cap
            // textures; only the two body lines are assigned it.
            VectorLine.SetEndCap("arrow", EndCap.Back, 0f, -1f, 0, -1.5f, lineTex, capTex);
            startBodyLine.endCap = "arrow";
            endBodyLine.endCap = "arrow";
        }
        public void Draw3DAuto()
        {
            // Sets Camera.main as Vectrosity's 3D camera, then has each line redraw itself
            // automatically; the TextMesh label needs no such call.
            VectorLine.SetCamera3D(UnityEngine.Camera.main);
            startBodyLine.Draw3DAuto();
            endBodyLine.Draw3DAuto();
            leftArrowLine.Draw3DAuto();
            rightArrowLine.Draw3DAuto();
            leftAlign.Draw3DAuto();
            rightAlign.Draw3DAuto();

        }

        public void SetColor(UnityEngine.Color color)
        {
            // The texture is loaded and applied at once; the shader is replaced one scheduled
            // frame later and the colour one frame after that, so the new colour shows two frames
            // after the call.
            UnityEngine.Texture tex = UnityEngine.Resources.Load<UnityEngine.Texture2D>("Textures/_VectorTextures/ThinLine");
            startBodyLine.texture = tex;
            endBodyLine.texture = tex;
            leftAlign.texture = tex;
            rightAlign.texture = tex;
            leftArrowLine.texture = tex;
            rightArrowLine.texture = tex;
            Assets.Scripts.App.Core.App.Schedule.ScheduleByFrameOnce(1, () =>
            {
                startBodyLine.material.shader = UnityEngine.Shader.Find("Solid Color");
                endBodyLine.material.shader = UnityEngine.Shader.Find("Solid Color");
                leftAlign.material.shader = UnityEngine.Shader.Find("Solid Color");
                rightAlign.material.shader = UnityEngine.Shader.Find("Solid Color");
                rightArrowLine.material.shader = UnityEngine.Shader.Find("Solid Color");
                leftArrowLine.material.shader = UnityEngine.Shader.Find("Solid Color");
                Assets.Scripts.App.Core.App.Schedule.ScheduleByFrameOnce(1, () =>
                 { 
                startBodyLine.material.color = color;
                endBodyLine.material.color = color;
                leftAlign.material.color = color;
                rightAlign.material.color = color;
                leftArrowLine.material.color = color;
                rightArrowLine.material.color = color;
            });
            });
        }
        public void Initialize()
        {
            // Body and alignment lines start empty with width 3; the arrow lines are continuous,
            // welded lines of width 2.
            startBodyLine = new VectorLine("StartLine", new List<UnityEngine.Vector3>(), 3);
            endBodyLine = new VectorLine("EndLine", new List<UnityEngine.Vector3>(), 3);
            leftAlign = new VectorLine("LeftAlign", new List<UnityEngine.Vector3>(), 3);
            rightAlign = new VectorLine("RightAlign", new List<UnityEngine.Vector3>(), 3);

            leftArrowLine = new VectorLine("leftArrowDown", new List<UnityEngine.Vector3>(), 2, LineType.Continuous, Joins.Weld);
            rightArrowLine = new VectorLine("leftArrowUp", new List<UnityEngine.Vector3>(), 2, LineType.Continuous, Joins.Weld);

            UnityEngine.GameObject textObject = new UnityEngine.GameObject("text");

            UnityEngine.MeshRenderer meshLable = textObject.AddComponent<UnityEngine.MeshRenderer>();

            textInput = textObject.AddComponent<UnityEngine.TextMesh>();


            // Placeholder text until SetLengthText replaces it below.
            textInput.text = "0000000mm";

            textInput.anchor = UnityEngine.TextAnchor.MiddleCenter;

            textInput.fontSize = 30;

            textInput.color = UnityEngine.Color.black;

            UnityEngine.BoxCollider boxCollider = textObject.AddComponent<UnityEngine.BoxCollider>();

            // SetParent runs last, putting every line and the label under this view, so Dispose,
            // which destroys this view's object, removes them too.
            UpdatePos();

            // Reads bean here, so Bean must be set before Initialize is called.
            SetLengthText(bean.LengthText);
            SetColor(UnityEngine.Color.red);
            SetLayer(12);
            Draw3DAuto();
            SetParent(transform);
        }

        public void HighlightView( bool isHighlight)
        {
            if (isHighlight)
            {
                // Goes through SetColor, so the highlight colour appears two scheduled frames
                // later.
                SetColor(UnityEngine.Color.green);
            }
            else
            {
                SetColor(UnityEngine.Color.red);
            }
        }

        void bdx()
        {
            // Destroys this view's object, the same as Dispose.
            UnityEngine.Object.DestroyObject(this.gameObject);
        }
    }
}
