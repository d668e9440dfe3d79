/*
 * A protobuf-net message for one grid entry holding furnitureGoodsId (field 1) and state (field
 * 2), both varint ints left out when 0. OneStall nests a list of these.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "GoodsGrid")]
    [Serializable]
    public class GoodsGrid : IExtensible
    {
        private int _furnitureGoodsId;

        private int _state;

        private IExtension extensionObject;

        /// <summary>
        /// A furnitureGoodsId of 1000 encodes as 08 E8 07, and a furnitureGoodsId of 0 is not
        /// written at all.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "furnitureGoodsId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int furnitureGoodsId
        {
            get
            {
                return _furnitureGoodsId;
            }
            set
            {
                _furnitureGoodsId = value;
            }
        }

        /// <summary>
        /// Field 2 uses tag byte 0x10. A state of 0 is not written and reads back as 0, so an
        /// all-zero grid is an empty sub-message.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int state
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
