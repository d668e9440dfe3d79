/*
 * A protobuf-net message carrying three varint ints: comfortVal (1), clientReward (2) and adTypeId
 * (3). Each is dropped from the output when zero, so the receiver reads zero for it either way.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SPavilionTicketsCharge")]
    [Serializable]
    public class C2SPavilionTicketsCharge : IExtensible
    {
        private int _comfortVal;

        private int _clientReward;

        private int _adTypeId;

        private IExtension extensionObject;

        /// <summary>
        /// A comfortVal of 10 encodes as 08 0A.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "comfortVal", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int comfortVal
        {
            get
            {
                return _comfortVal;
            }
            set
            {
                _comfortVal = value;
            }
        }

        /// <summary>
        /// Field 2 uses tag byte 0x10. A clientReward of 200 needs two value bytes, C8 01.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "clientReward", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int clientReward
        {
            get
            {
                return _clientReward;
            }
            set
            {
                _clientReward = value;
            }
        }

        /// <summary>
        /// Field 3 uses tag byte 0x18. Negative values take ten bytes, since no zigzag encoding is
        /// used.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "adTypeId", DataFormat = DataFormat.TwosComplement)]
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
