/*
 * Tells whether a pointer is over UI in three ways: by pointer id through the current EventSystem,
 * by raycasting every registered raycaster at a screen position, or by raycasting one canvas's
 * GraphicRaycaster. Instance is shared, and each check needs an active EventSystem.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Comm
{
    internal class ClickIsOverUI
    {
        public ClickIsOverUI()
        {

        }

        /// <summary>
        /// Created at type initialization; the public constructor still allows other instances.
        /// </summary>
        public static ClickIsOverUI Instance = new ClickIsOverUI();

        /// <summary>
        /// 当前指定手指点击检测
        /// 手指抬起检测不可用
        /// </summary>
        /// <param name="fingerID"></param>
        /// <returns></returns>
        public bool IsPointerOverUIObject(int fingerID)
        {
            return EventSystem.current.IsPointerOverGameObject(fingerID);
        }

        /// <summary>
        /// 当前点击检测 手指
        /// </summary>
        /// <param name="screenPosition"></param>
        /// <returns></returns>
        public bool IsPointerOverUIObject(Vector2 screenPosition)
        {
            //实例化点击事件
            PointerEventData eventDataCurrentPosition = new PointerEventData
               (EventSystem.current);

            //将点击位置的屏幕坐标赋值给点击事件
            eventDataCurrentPosition.position = new Vector2(screenPosition.x, screenPosition.y);

            //向点击处发射射线
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

            // A hit from any raycaster counts, so a PhysicsRaycaster in the scene can report
            // non-UI objects too.
            return results.Count > 0;
        }

        public bool IsPointerOverUIObject( Canvas canvas, Vector2 screenPosition )
        {
            PointerEventData eventDataCurrentPosition = new PointerEventData( EventSystem.current );

            eventDataCurrentPosition.position = screenPosition;

            //优化射线检测器
            GraphicRaycaster gr = canvas.gameObject.GetComponent<GraphicRaycaster>( );

            //创建一个射线跟踪结果的列表
            List<RaycastResult> results = new List<RaycastResult>( );

            //射线跟踪
            gr.Raycast( eventDataCurrentPosition, results );

            // Only this canvas's hits count; the canvas must carry a GraphicRaycaster, since
            // GetComponent returns null otherwise.
            return results.Count > 0;
        }
    }
}
