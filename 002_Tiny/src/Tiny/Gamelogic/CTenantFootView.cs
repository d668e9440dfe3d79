/*
 * Component for a tenant's foot view: offset, rotation, asset id, its free object and a hide flag.
 */
namespace Tiny.Gamelogic
{
    using UnityEngine;
    using Tiny.Asset;
    using Tiny.SimpleECS;

    public class CTenantFootView : ComponentData<CTenantFootView>
    {
        public Vector3 OffsetPosition;
        public string FoucsAssetId;
        public Quaternion Rotation;
        public FreeObject FoucsFo;
        public bool IsHide;
    }
}
