/*
 * View data for a way entity: object handles, plus the asset id, position and rotation that
 * CreateData fills in at spawn.
 */
namespace Tiny.Gamelogic
{
    using UnityEngine;

    using Tiny.Asset;
    using Tiny.SimpleECS;
    public class CWayEntityView : ComponentData<CWayEntityView>
    {
        public FreeObject Fo;
        public GameObject ViewGameObject;
        public Transform ViewTransform;

        public string AssetId;
        public Vector3 Position;
        public Quaternion Rotation;
    }
}
