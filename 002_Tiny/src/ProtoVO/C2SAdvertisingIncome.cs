/*
 * protobuf-net message tying an ad type (field 1) to an income item id (field 2) and a count
 * (field 3). All three are 32-bit ints, and the message keeps a store for undeclared fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SAdvertisingIncome")]
    [Serializable]
    public class C2SAdvertisingIncome : IExtensible
    {
        private int _advertisingType;

        private int _incomeItemId;

        private int _count;

        private IExtension extensionObject;

        /// <summary>
        /// Values from 0 to 127 take one byte after the key; a negative type takes ten.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "advertisingType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int advertisingType
        {
            get
            {
                return _advertisingType;
            }
            set
            {
                _advertisingType = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "incomeItemId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int incomeItemId
        {
            get
            {
                return _incomeItemId;
            }
            set
            {
                _incomeItemId = value;
            }
        }

        /// <summary>
        /// Field 3 with the varint wire type gives the one-byte key 0x18. A count of 0 is not
        /// written at all.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int count
        {
            get
            {
                return _count;
            }
            set
            {
                _count = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
