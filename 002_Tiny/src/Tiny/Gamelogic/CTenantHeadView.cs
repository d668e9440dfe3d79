/*
 * Component for a tenant's head view: its body view, offset, UI flag and goods.
 */
namespace Tiny.Gamelogic
{
    using UnityEngine;
    using Tiny.SimpleECS;

    public class CTenantHeadView : ComponentData<CTenantHeadView>
    {
        public CTenantView BodyView;
        public Vector3 OffsetPosition;
        public bool ShowUI;
        public RoomGoodsData CurGoods;
    }
}
