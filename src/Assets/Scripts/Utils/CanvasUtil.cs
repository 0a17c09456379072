/*
 * Init creates a quad at a fixed far-off point and an orthographic camera (size 5) placed 30 units
 * above it along the up axis.
 */
using UnityEngine;

namespace Assets.Scripts.Utils
{
    class CanvasUtil
    {
        private GameObject _canvas;
        private Camera _camera;
        private GameObject _canvasObj;
        static Vector3 Origin = new Vector3(1000, -1000, 1000);
        static Vector3 Normal = Vector3.up;

        void Init()
        {
            _canvas = GameObject.CreatePrimitive(PrimitiveType.Quad);
            _canvas.transform.position = Origin;
            _canvasObj = new GameObject("CanvasObj");
            _camera = _canvasObj.AddComponent<Camera>();
            _camera.orthographic = true;
            _camera.orthographicSize = 5;
            _camera.transform.position = Origin+Normal*30;
        }

    }
}
