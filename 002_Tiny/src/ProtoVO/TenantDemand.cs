/*
 * Protobuf-net message for one element of the tenantDemand lists: int tenantId, tenantConfId,
 * belongsBuilding and star plus a repeated DemandDetail list, with unknown fields retained in the
 * extension store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "TenantDemand")]
    [Serializable]
    public class TenantDemand : IExtensible
    {
        private int _tenantId;

        /// <summary>
        /// Declared second but serialized as tag 4; the readonly list is filled in place during
        /// decoding, so it is never null.
        /// </summary>
        private readonly List<DemandDetail> _demands = new List<DemandDetail>();

        private int _tenantConfId;

        private int _belongsBuilding;

        private int _star;

        private IExtension extensionObject;

        /// <summary>
        /// All four int fields are optional varints whose 0 value is omitted on write and restored
        /// as 0 on read.
        /// </summary>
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

        [ProtoMember(2, IsRequired = false, Name = "tenantConfId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int tenantConfId
        {
            get
            {
                return _tenantConfId;
            }
            set
            {
                _tenantConfId = value;
            }
        }

        [ProtoMember(3, IsRequired = false, Name = "belongsBuilding", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int belongsBuilding
        {
            get
            {
                return _belongsBuilding;
            }
            set
            {
                _belongsBuilding = value;
            }
        }

        /// <summary>
        /// Unpacked repeated message: each DemandDetail is its own length-delimited tag-4 record,
        /// kept in wire order; no elements means no bytes.
        /// </summary>
        [ProtoMember(4, Name = "demands", DataFormat = DataFormat.Default)]
        public List<DemandDetail> demands
        {
            get
            {
                return _demands;
            }
        }

        /// <summary>
        /// star sits at tag 5 after the list, so a new field needs a fresh number rather than a
        /// shift of these.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = "star", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int star
        {
            get
            {
                return _star;
            }
            set
            {
                _star = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
