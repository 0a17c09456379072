// Stand-in for Vectrosity's VectorLine, LineType, Joins and EndCap (the plug-in can't be had here).
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType
    {
        Continuous,
        Discrete
    }

    public enum Joins
    {
        None,
        Weld
    }

    public enum EndCap
    {
        Back
    }

    /// <summary>
    /// A line through points, owned by a GameObject of the line's name. Drawing is a plain
    /// stand-in: the line keeps its points and settings (line type, joins, end caps, camera
    /// are taken and not used), and nothing is rendered.
    /// </summary>
    public class VectorLine
    {
        private readonly GameObject lineObject;
        private Material lineMaterial;

        public VectorLine(string name, List<Vector3> points, float width)
            : this(name, points, width, LineType.Discrete, Joins.None)
        {
        }

        public VectorLine(string name, List<Vector3> points, float width, LineType lineType)
            : this(name, points, width, lineType, Joins.None)
        {
        }

        public VectorLine(string name, List<Vector3> points, float width, LineType lineType, Joins joins)
        {
            lineObject = new GameObject(name, typeof(RectTransform));
            this.points3 = points;
            this.lineWidth = width;
            color = Color.white;
        }

        /// <summary>
        /// This stub drops the points and leaves points3 null, whereas Vectrosity keeps a Vector2
        /// line's points.
        /// </summary>
        public VectorLine(string name, List<Vector2> points, float width, LineType lineType)
        {
            lineObject = new GameObject(name, typeof(RectTransform));
            this.lineWidth = width;
            color = Color.white;
        }

        public List<Vector3> points3 { get; set; }

        public float lineWidth { get; set; }

        public Color color { get; set; }

        public Texture texture { get; set; }

        public string endCap { get; set; }

        public RectTransform rectTransform
        {
            get { return lineObject.GetComponent<RectTransform>(); }
        }

        public int layer
        {
            get { return lineObject.layer; }
            set { lineObject.layer = value; }
        }

        public bool active
        {
            get { return lineObject.activeSelf; }
            set { lineObject.SetActive(value); }
        }

        public Material material
        {
            get
            {
                if (lineMaterial == null)
                {
                    lineMaterial = new Material(Shader.Find("UI/Default"));
                }
                return lineMaterial;
            }
            set { lineMaterial = value; }
        }

        /// <summary>
        /// Both draw calls do nothing in this stub, whereas Vectrosity renders the line, and
        /// Draw3DAuto redraws it on each frame.
        /// </summary>
        public void Draw()
        {
        }

        public void Draw3DAuto()
        {
        }

        public static void SetCamera3D(Camera camera)
        {
        }

        public static void SetEndCap(string name, EndCap capType, float offsetFront, float offsetBack, float scaleFront, float scaleBack,
            Texture2D lineTexture, params Texture2D[] capTextures)
        {
        }

        public static void Destroy(ref VectorLine line)
        {
            if (line != null)
            {
                Object.Destroy(line.lineObject);
                line = null;
            }
        }
    }
}
