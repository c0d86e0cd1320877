/*
 * Forwards pointer down, up and click events from this object to the other UI objects under the
 * pointer. Each handler passes its own ExecuteEvents function to the generic PassEvent, which
 * raycasts again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIClickPassThrough : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        PassEvent<IPointerDownHandler>(eventData, ExecuteEvents.pointerDownHandler);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        PassEvent<IPointerUpHandler>(eventData, ExecuteEvents.pointerUpHandler);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        PassEvent<IPointerClickHandler>(eventData, ExecuteEvents.pointerClickHandler);
    }



    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
        where T : IEventSystemHandler
    {
        // A new list is allocated on every event.
        List<RaycastResult> results = new List<RaycastResult>();

        // Every raycaster is hit at the event's position, so objects behind this one are included,
        // in EventSystem sort order.
        EventSystem.current.RaycastAll(data, results);
        // This is the topmost hit recorded for the event, which is the object that received it
        // first.
        GameObject current = data.pointerCurrentRaycast.gameObject;

        for (int i = 0; i < results.Count; i++)
        {
            // The object that first received the event and this object itself are skipped. Every
            // other hit, parents included, gets the event directly without bubbling.
            if (current != results[i].gameObject && results[i].gameObject != gameObject)
            {
                // Execute calls the handlers on that object alone; a hit with no T handler is
                // passed over.
                ExecuteEvents.Execute(results[i].gameObject, data, function);
            }



        }
    }



}
