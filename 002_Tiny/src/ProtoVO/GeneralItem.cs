/*
 * Protobuf-net message pairing itemConfigId at tag 1 with count at tag 2; S2CSynchronizeItems
 * carries a repeated list of these.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "GeneralItem")]
    [Serializable]
    public class GeneralItem : IExtensible
    {
        private int _itemConfigId;

        private int _count;

        private IExtension extensionObject;

        /// <summary>
        /// Both ints use varint encoding, so values from 0 to 127 fit in one byte after the tag.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "itemConfigId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int itemConfigId
        {
            get
            {
                return _itemConfigId;
            }
            set
            {
                _itemConfigId = value;
            }
        }

        /// <summary>
        /// A count of 0 equals the default and is omitted, so an entry with zero count decodes the
        /// same as one sent without a count.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "count", DataFormat = DataFormat.TwosComplement)]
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
