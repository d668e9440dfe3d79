/*
 * Empty MonoBehaviour test component; its Update does nothing each frame.
 */
using UnityEngine;


public class MVVMDemo : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        
    }

}
