/*
 * Protobuf-net message whose only field is a repeated TenantDemand list at tag 1, the same layout
 * S2CTenantDemands uses.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CRecruitTenants")]
    [Serializable]
    public class S2CRecruitTenants : IExtensible
    {
        private IExtension extensionObject;

        /// <summary>
        /// Created once and exposed without a setter; decoding adds one TenantDemand per tag-1
        /// entry.
        /// </summary>
        private readonly List<TenantDemand> _tenantDemand = new List<TenantDemand>();

        [ProtoMember(1, Name = "tenantDemand", DataFormat = DataFormat.Default)]
        public List<TenantDemand> tenantDemand
        {
            get
            {
                return _tenantDemand;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
