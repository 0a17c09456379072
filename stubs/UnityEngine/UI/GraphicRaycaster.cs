// Stand-in for UnityEngine.UI.GraphicRaycaster (the engine can't be had here).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Finds the Graphics of its Canvas under a screen position: active raycast targets whose rect
    /// contains the point, topmost (last in the hierarchy) first. The stand-in's canvases are
    /// screen-space overlays, so rect coordinates are screen pixels and there is no event camera.
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        public override Camera eventCamera
        {
            get { return null; }
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
                return;

            Vector2 position = eventData.position;
            Graphic[] graphics = GetComponentsInChildren<Graphic>();

            // Later in the hierarchy is drawn later, so it lies on top: walk from the last.
            for (int depth = graphics.Length - 1; depth >= 0; depth--)
            {
                Graphic graphic = graphics[depth];
                if (!graphic.raycastTarget || !graphic.IsActive() || graphic.canvas != canvas)
                    continue;
                if (!graphic.Raycast(position, null))
                    continue;

                RaycastResult result = new RaycastResult
                {
                    gameObject = graphic.gameObject,
                    module = this,
                    distance = 0,
                    screenPosition = position,
                    worldPosition = graphic.transform.position,
                    index = resultAppendList.Count,
                    depth = depth
                };
                resultAppendList.Add(result);
            }
        }
    }
}
