/*
 * Gives an itemTypeId, a dealType and a count as varint ints at tags 1 to 3, each omitted while 0.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "RoomItemInfo")]
    [Serializable]
    public class RoomItemInfo : IExtensible
    {
        private int _itemTypeId;

        private int _dealType;

        private int _count;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "itemTypeId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int itemTypeId
        {
            get
            {
                return _itemTypeId;
            }
            set
            {
                _itemTypeId = value;
            }
        }

        /// <summary>
        /// dealType is a plain int, so any value the sender writes is accepted as is; nothing here
        /// limits it to a set of codes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "dealType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int dealType
        {
            get
            {
                return _dealType;
            }
            set
            {
                _dealType = value;
            }
        }

        /// <summary>
        /// A count of 0 is not written, so 0 and an unset count read back the same; a negative
        /// count would take ten bytes.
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
