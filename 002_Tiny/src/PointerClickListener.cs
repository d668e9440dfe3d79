/*
 * Click handler for a UI object: onClick gets the clicked object, a click plays the UI click sound
 * unless isPlayUIClick is off, and isEnter tells whether the pointer is over the object.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class PointerClickListener : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public Action<GameObject> onClick;

    public bool isPlayUIClick = true;

    public bool isEnter;

    public static PointerClickListener Get(GameObject go)
    {
        PointerClickListener listener = go.GetComponent<PointerClickListener>();
        if (listener == null)
        {
            listener = go.AddComponent<PointerClickListener>();
        }

        return listener;
    }

    public static PointerClickListener Get(Transform transform)
    {
        return Get(transform.gameObject);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (isPlayUIClick)
        {
            Tiny.AudioManager.Instance.PlayEffect("ui_click");
        }

        onClick?.Invoke(gameObject);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isEnter = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isEnter = false;
    }
}
