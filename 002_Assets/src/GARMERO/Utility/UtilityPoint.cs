/*
 * Tests whether a screen point, a touch or the mouse lies over anything the EventSystem's
 * raycasters hit. One PointerEventData and one result list are built from EventSystem.current in
 * the constructor and reused on every call, so an EventSystem must exist at construction and at
 * each call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GARMERO.Utility
{
    public class UtilityPoint:System.IDisposable
    {
        public UtilityPoint()
        {
            eventData = new PointerEventData(EventSystem.current);
            results = new List<RaycastResult>();
        }
        public bool IsPointerOverGameObject(Vector2 screenPosition)
        {
            eventData.position = screenPosition;
            // The list is cleared before each raycast so the count reflects only this point.
            results.Clear();
            EventSystem.current.RaycastAll(eventData, results);
            return results.Count > 0;
        }

        public bool IsPointerOverGameObject()
        {
            // On touch-capable devices only touches are tested and the mouse is ignored; with zero
            // active touches the loop never runs and the result is false.
            if (Input.touchSupported)
            {
                for (int index = 0; index < Input.touchCount; index++)
                {
                    eventData.position = Input.GetTouch(index).position;
                    results.Clear();
                    EventSystem.current.RaycastAll(eventData, results);
                    if (results.Count > 0)
                    {
                        return true;
                    }
                }
            }
            else
            {
                eventData.position = Input.mousePosition;
                results.Clear();
                EventSystem.current.RaycastAll(eventData, results);
                return results.Count > 0;
            }
            return false;
        }

        PointerEventData eventData;
        List<RaycastResult> results;

        public void Dispose()
        {
        }
    }
}
