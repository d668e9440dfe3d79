/*
 * Gives this object's material a random colour whenever a double tap picks it. The handler is
 * removed on both disable and destroy, so a disabled object ignores double taps.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;


public class DoubleTapMe : MonoBehaviour {

	void OnEnable(){
		EasyTouch.On_DoubleTap += On_DoubleTap;
	}

    void OnDisable()
    {
        UnsubscribeEvent();
    }

	void OnDestroy(){
        UnsubscribeEvent();
	}

    void UnsubscribeEvent()
    {
        EasyTouch.On_DoubleTap -= On_DoubleTap;
    }

	void On_DoubleTap( Gesture gesture){

		if (gesture.pickedObject == this.gameObject){
            this.gameObject.GetComponent<UnityEngine.Renderer>().material.color = new UnityEngine.Color(UnityEngine.Random.Range(0, 1.0f), UnityEngine.Random.Range(0, 1.0f), UnityEngine.Random.Range(0, 1.0f));
		}
	}
}
