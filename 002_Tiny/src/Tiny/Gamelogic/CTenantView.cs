/*
 * Component for a tenant's scene view: the free object, its game object and transform, the food
 * and mosaic points, the asset id, the pose and the navigation agent.
 */
namespace Tiny.Gamelogic
{
    using UnityEngine;
    using UnityEngine.AI;
    using Tiny.Asset;
    using Tiny.SimpleECS;

    public class CTenantView : ComponentData<CTenantView>
    {
        public FreeObject Fo;
        public GameObject ViewGameObject;
        public Transform ViewTransform;
        public Transform FoodPoint;
        public Transform MosaicPoint;

        public string AssetId;
        public Vector3 Position;
        public Quaternion Rotation;
        public NavMeshAgent NavAgent;
    }
}
