/*
 * A protobuf-net message pairing a typeId (field 1) with a position (field 2), both 32-bit ints
 * written as varints and skipped when zero.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "FurnitureData")]
    [Serializable]
    public class FurnitureData : IExtensible
    {
        private int _typeId;

        private int _position;

        private IExtension extensionObject;

        /// <summary>
        /// A typeId of 3 at position 0 serializes to 08 03 alone, and the reader then gets position
        /// 0 from the default.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "typeId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int typeId
        {
            get
            {
                return _typeId;
            }
            set
            {
                _typeId = value;
            }
        }

        /// <summary>
        /// Field 2 uses tag byte 0x10. position is a single int here, and a negative one costs ten
        /// bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "position", DataFormat = DataFormat.TwosComplement)]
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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
