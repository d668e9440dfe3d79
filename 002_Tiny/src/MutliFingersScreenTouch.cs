/*
 * Each touch that starts on empty space, with no picked object, spawns a copy of touchGameObject
 * at the touch's world point at depth 5 and passes it the finger index. The copy must carry
 * FingerTouch.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class MutliFingersScreenTouch : MonoBehaviour
{
    public GameObject touchGameObject;
    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    void OnDestroy()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    private void On_TouchStart(Gesture gesture)
    {
        if(gesture.pickedObject == null)
        {
            UnityEngine.Vector3 pt = gesture.GetTouchToWorldPoint(5f);
            GameObject touch = GameObject.Instantiate(touchGameObject, pt, UnityEngine.Quaternion.identity);
            touch.GetComponent<FingerTouch>().InitTouch(gesture.fingerIndex);
        }
    }
}
