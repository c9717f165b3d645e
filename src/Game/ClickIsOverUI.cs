/*
 * Tests whether a pointer is over UI, so that world clicks can be ignored. There are three ways to
 * test: by touch finger id through the current EventSystem, by raycasting a screen point against
 * every raycaster, or against one canvas only. Each overload depends on EventSystem.current
 * existing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Log = Ixberex.Log;
namespace SydaTia.Game
{
    public class ClickIsOverUI
    {
        /// <summary>
        /// Shared instance, created eagerly; the class holds no state of its own.
        /// </summary>
        public static ClickIsOverUI Instance = new ClickIsOverUI();
        public bool IsPointerOverUIObject(int fingerID)
        {
            return EventSystem.current.IsPointerOverGameObject(fingerID);
        }
        public bool IsPointerOverUIObject(Vector2 screenPosition)
        {
            PointerEventData eventDataCurrentPosition
                = new PointerEventData(EventSystem.current);
            eventDataCurrentPosition.position
                = new Vector2(screenPosition.x, screenPosition.y);
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
            // True on any hit from any raycaster, so world objects reached by physics raycasters
            // would count as well.
            return results.Count > 0;
        }
        public bool IsPointerOverUIObject(Canvas canvas, Vector2 screenPosition)
        {
            PointerEventData eventDataCurrentPosition
                = new PointerEventData(EventSystem.current);
            eventDataCurrentPosition.position
                = screenPosition;
            // The canvas must carry a GraphicRaycaster component; only UI on that canvas is
            // tested.
            GraphicRaycaster uiRaycaster
                = canvas.gameObject.GetComponent<GraphicRaycaster>();
            List<RaycastResult> results = new List<RaycastResult>();
            uiRaycaster.Raycast(eventDataCurrentPosition, results);
            return results.Count > 0;
        }
    }
}
