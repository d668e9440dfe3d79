/*
 * Protobuf-net message holding repeated rewardItems at tag 1 and tenantId at tag 2; tenantId sits
 * at tag 2 here, whereas C2SCompleteTenantDemands puts it at tag 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CCompleteTenantDemands")]
    [Serializable]
    public class S2CCompleteTenantDemands : IExtensible
    {
        private int _tenantId;

        private IExtension extensionObject;

        private readonly List<ShowItemInfo> _rewardItems = new List<ShowItemInfo>();

        /// <summary>
        /// Tags, not declaration order, fix the wire layout: rewardItems is field 1 though declared
        /// after tenantId, and renumbering either breaks existing peers.
        /// </summary>
        [ProtoMember(1, Name = "rewardItems", DataFormat = DataFormat.Default)]
        public List<ShowItemInfo> rewardItems
        {
            get
            {
                return _rewardItems;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "tenantId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int tenantId
        {
            get
            {
                return _tenantId;
            }
            set
            {
                _tenantId = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
