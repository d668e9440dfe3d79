/*
 * A protobuf-net message for a stall: an int stallId (field 1) and a repeated list of GoodsGrid
 * entries (field 2), each written as its own length-prefixed sub-message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "OneStall")]
    [Serializable]
    public class OneStall : IExtensible
    {
        private int _stallId;

        private readonly List<GoodsGrid> _grids = new List<GoodsGrid>();

        private IExtension extensionObject;

        /// <summary>
        /// stallId is skipped when 0 and reads back as 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "stallId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int stallId
        {
            get
            {
                return _stallId;
            }
            set
            {
                _stallId = value;
            }
        }

        /// <summary>
        /// The list has no setter, so reading appends to the existing list. Each GoodsGrid is
        /// emitted under tag byte 0x12, and even an empty one is written as 12 00.
        /// </summary>
        [ProtoMember(2, Name = "grids", DataFormat = DataFormat.Default)]
        public List<GoodsGrid> grids
        {
            get
            {
                return _grids;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
