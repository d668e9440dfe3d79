/*
 * Node that ties one demand to neighbouring demand nodes through five links.
 */
using ProtoVO;

namespace Tiny.Gamelogic
{
    public class TenantNeeds
    {
        public DemandDetail Demand;
        public TenantNeeds Preview;
        public TenantNeeds Next;
        public TenantNeeds Left;
        public TenantNeeds Right;
    }
}
