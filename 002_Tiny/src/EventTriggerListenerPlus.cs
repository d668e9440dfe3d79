/*
 * Event trigger whose click and drag events call their delegates with the object and the pointer
 * data. OnPointerClick may also be called directly (with null) to act as a click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListenerPlus : EventTrigger
{
    public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

    public PointerDelegate onClick;
    public PointerDelegate onBeginDrag;
    public PointerDelegate onDrag;
    public PointerDelegate onEndDrag;

    public static EventTriggerListenerPlus Get(GameObject go)
    {
        EventTriggerListenerPlus listener = go.GetComponent<EventTriggerListenerPlus>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListenerPlus>();
        }

        return listener;
    }

    public static EventTriggerListenerPlus Get(Transform transform)
    {
        return Get(transform.gameObject);
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        onClick?.Invoke(gameObject, eventData);
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        onBeginDrag?.Invoke(gameObject, eventData);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        onDrag?.Invoke(gameObject, eventData);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        onEndDrag?.Invoke(gameObject, eventData);
    }
}
