// Stand-in for UnityEngine's Camera (the engine can't be had here): Unity's projection (perspective and orthographic) from the camera's transform; nothing is drawn.
namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4,
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float depth { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }

        /// <summary>The viewport rectangle in normalised screen coordinates.</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        /// <summary>The viewport in pixels of the target (the target texture, else the screen).</summary>
        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                Rect r = rect;
                return new Rect(r.x * w, r.y * h, r.width * w, r.height * h);
            }
        }

        /// <summary>Width over height of the viewport.</summary>
        public float aspect
        {
            get
            {
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
        }

        /// <summary>The first enabled camera on an active object tagged "MainCamera" (or, scenes not being written here, named "Main Camera").</summary>
        public static Camera main
        {
            get
            {
                Camera[] all = FindObjectsOfType<Camera>();
                foreach (Camera c in all)
                    if (c.enabled && c.tag == "MainCamera") return c;
                foreach (Camera c in all)
                    if (c.enabled && c.name == "Main Camera") return c;
                return null;
            }
        }

        /// <summary>Nothing is drawn here.</summary>
        public void Render() { }

        /// <summary>Screen pixels (x, y) and, as z, the depth in world units along the camera's forward axis.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = ToView(position);
            Vector2 ndc = ViewToNdc(v);
            Rect p = pixelRect;
            return new Vector3(p.x + (ndc.x + 1f) * 0.5f * p.width, p.y + (ndc.y + 1f) * 0.5f * p.height, v.z);
        }

        /// <summary>The world point at screen (x, y) and z world units in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect p = pixelRect;
            float nx = p.width != 0f ? (position.x - p.x) / p.width * 2f - 1f : 0f;
            float ny = p.height != 0f ? (position.y - p.y) / p.height * 2f - 1f : 0f;
            return FromView(NdcToView(nx, ny, position.z));
        }

        /// <summary>
        /// The ray from the near plane through the screen point: from the camera's position outward when perspective,
        /// along the camera's forward axis when orthographic.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic) return new Ray(origin, transform.rotation * Vector3.forward);
            return new Ray(origin, origin - transform.position);
        }

        // Camera space here: x right, y up, z forward (Unity's camera looks along its +z).
        Vector3 ToView(Vector3 world)
        {
            Transform t = transform;
            return Quaternion.Inverse(t.rotation) * (world - t.position);
        }

        Vector3 FromView(Vector3 view)
        {
            Transform t = transform;
            return t.position + t.rotation * view;
        }

        Vector2 ViewToNdc(Vector3 v)
        {
            float a = aspect;
            if (orthographic) return new Vector2(v.x / (orthographicSize * a), v.y / orthographicSize);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(v.x / (v.z * tan * a), v.y / (v.z * tan));
        }

        Vector3 NdcToView(float nx, float ny, float z)
        {
            float a = aspect;
            if (orthographic) return new Vector3(nx * orthographicSize * a, ny * orthographicSize, z);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(nx * z * tan * a, ny * z * tan, z);
        }
    }
}
