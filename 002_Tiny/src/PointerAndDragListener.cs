/*
 * Click and drag handler for a UI object inside a scroll list: onClick gets the clicked object and
 * the drag events get the pointer data, so the caller can pass drags on to the list.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class PointerAndDragListener : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Action<GameObject> onClick;
    public Action<PointerEventData> onBeginDrag;
    public Action<PointerEventData> onDrag;
    public Action<PointerEventData> onEndDrag;

    public static PointerAndDragListener Get(GameObject go)
    {
        PointerAndDragListener listener = go.GetComponent<PointerAndDragListener>();
        if (listener == null)
        {
            listener = go.AddComponent<PointerAndDragListener>();
        }

        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        onClick?.Invoke(gameObject);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        onBeginDrag?.Invoke(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        onDrag?.Invoke(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        onEndDrag?.Invoke(eventData);
    }
}
