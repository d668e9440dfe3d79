// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): the static gesture events the game's scripts
// subscribe to, raised by the Player through EasyTouch.RaiseTap(screen position, picked object):
// On_TouchStart, then On_SimpleTap, and On_DoubleTap when the same object is tapped again within
// doubleTapTime. The picked object is dropped when auto-select is off or its layer is not pickable.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public int fingerIndex;
        public Vector2 position;
        public GameObject pickedObject;

        // The touch point in world space, z units in front of the main camera.
        public Vector3 GetTouchToWorldPoint(float z)
        {
            return Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, z));
        }
    }

    public static class EasyTouch
    {
        public static event Action<Gesture> On_TouchStart;
        public static event Action<Gesture> On_SimpleTap;
        public static event Action<Gesture> On_DoubleTap;

        public static float doubleTapTime = 0.3f;
        private static readonly List<Camera> cameras = new List<Camera>();
        private static bool enableAutoSelect = true;
        private static bool autoUpdatePickedObject = true;
        private static LayerMask pickableLayers3D = -1;
        private static GameObject lastTapObject;
        private static float lastTapTime = float.NegativeInfinity;

        public static void RaiseTap(Vector2 position, GameObject picked)
        {
            if (!enableAutoSelect || (picked != null && (pickableLayers3D.value & (1 << picked.layer)) == 0))
                picked = null;
            Gesture gesture = new Gesture { fingerIndex = 0, position = position, pickedObject = picked };
            On_TouchStart?.Invoke(gesture);
            On_SimpleTap?.Invoke(gesture);
            if (Time.time - lastTapTime <= doubleTapTime && lastTapObject == picked)
            {
                On_DoubleTap?.Invoke(gesture);
                lastTapTime = float.NegativeInfinity;
            }
            else
            {
                lastTapTime = Time.time;
                lastTapObject = picked;
            }
        }

        public static void AddCamera(Camera cam, bool guiCam = false)
        {
            if (!cameras.Contains(cam))
                cameras.Add(cam);
        }

        public static void RemoveCamera(Camera cam)
        {
            cameras.Remove(cam);
        }

        public static void SetEnableAutoSelect(bool enable)
        {
            enableAutoSelect = enable;
        }

        public static void SetAutoUpdatePickedObject(bool value)
        {
            autoUpdatePickedObject = value;
        }

        public static LayerMask Get3DPickableLayer()
        {
            return pickableLayers3D;
        }

        public static void Set3DPickableLayer(LayerMask mask)
        {
            pickableLayers3D = mask;
        }
    }
}
