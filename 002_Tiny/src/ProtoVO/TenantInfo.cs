/*
 * Protobuf-net message for a tenant: four int scalars and a repeated int list. Scalars equal to
 * zero are not written, so reading back gives zero either way. attributeVals is read-only;
 * protobuf-net appends decoded values to the list made at construction, so reading into an already
 * filled object extends the list. Unknown fields are held in extensionObject and written back on
 * serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "TenantInfo")]
    [Serializable]
    public class TenantInfo : IExtensible
    {
        private int _tenantId;

        private int _houseId;

        private int _position;

        private int _rentMarkUp;

        /// <summary>
        /// The member is not marked packed, so each value is written as its own field-5 varint. A
        /// negative value takes ten bytes.
        /// </summary>
        private readonly List<int> _attributeVals = new List<int>();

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

        [ProtoMember(2, IsRequired = false, Name = "houseId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int houseId
        {
            get
            {
                return _houseId;
            }
            set
            {
                _houseId = value;
            }
        }

        [ProtoMember(3, IsRequired = false, Name = "position", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
            }
        }

        [ProtoMember(4, IsRequired = false, Name = "rentMarkUp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int rentMarkUp
        {
            get
            {
                return _rentMarkUp;
            }
            set
            {
                _rentMarkUp = value;
            }
        }

        [ProtoMember(5, Name = "attributeVals", DataFormat = DataFormat.TwosComplement)]
        public List<int> attributeVals
        {
            get
            {
                return _attributeVals;
            }
        }

        /// <summary>
        /// The store is created lazily, and only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
