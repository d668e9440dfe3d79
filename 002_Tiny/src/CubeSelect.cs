/*
 * Turns the object named Cube red when a simple tap picks it. The previously highlighted cube
 * first goes back to a fixed colour. Taps on anything else change nothing.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class CubeSelect : MonoBehaviour
{

    GameObject cube;

    void OnEnable()
    {
        EasyTouch.On_SimpleTap += On_SimpleTap;
    }

    void OnDisable()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
    }

    void OnDestroy()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
    }

    private void Start()
    {
        cube = null;
    }
    private void On_SimpleTap(Gesture gesture)
    {     
        if (gesture.pickedObject != null && gesture.pickedObject.name == "Cube")
        {
            ResteColor();

            cube = gesture.pickedObject;
            cube.GetComponent<Renderer>().material.color = UnityEngine.Color.red;
        }
    }

    private void ResteColor()
    {
        // On the first tap there is nothing to restore, because cube starts null.
        if(cube != null)
        {
            cube.GetComponent<Renderer>().material.color = new UnityEngine.Color(60f/255f, 143f/255f,201f/255f);
        }
    }
}
