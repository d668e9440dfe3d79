/*
 * A protobuf-net message pairing boxId (field 1) with baseRent (field 2), both 32-bit ints written
 * as TwosComplement varints.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SBoxOpen")]
    [Serializable]
    public class C2SBoxOpen : IExtensible
    {
        private int _boxId;

        private int _baseRent;

        private IExtension extensionObject;

        /// <summary>
        /// A boxId of 12 serializes as 08 0C, and a boxId of 0 is omitted entirely.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "boxId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int boxId
        {
            get
            {
                return _boxId;
            }
            set
            {
                _boxId = value;
            }
        }

        /// <summary>
        /// Field 2 uses tag byte 0x10. A negative baseRent is sign-extended to ten varint bytes
        /// rather than zigzagged.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "baseRent", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int baseRent
        {
            get
            {
                return _baseRent;
            }
            set
            {
                _baseRent = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
