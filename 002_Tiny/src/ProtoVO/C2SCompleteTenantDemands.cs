/*
 * Protobuf-net message with two optional int fields, tenantId at tag 1 and adTypeId at tag 2, both
 * varint-encoded; fields it does not declare are kept in the extension object so they survive a
 * round trip.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SCompleteTenantDemands")]
    [Serializable]
    public class C2SCompleteTenantDemands : IExtensible
    {
        private int _tenantId;

        private int _adTypeId;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "tenantId", DataFormat = DataFormat.TwosComplement)]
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

        /// <summary>
        /// As with tenantId, a 0 here equals the declared default, so it is left off the wire and
        /// reads back as 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "adTypeId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int adTypeId
        {
            get
            {
                return _adTypeId;
            }
            set
            {
                _adTypeId = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
