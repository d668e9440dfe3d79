/*
 * Protobuf-net message for an item entry that can nest further entries of its own type through
 * showItems, forming a tree. Its four int fields use TwosComplement, which protobuf-net writes as
 * plain varints, so a negative value costs ten bytes. With IsRequired false and DefaultValue(0), a
 * field equal to zero is left out of the output. showItems has no setter, so deserialization adds
 * into the list created with the object. Fields the contract does not know are kept in
 * extensionObject and written back on serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "ShowItemInfo")]
    [Serializable]
    public class ShowItemInfo : IExtensible
    {
        private int _itemConfigId;

        private int _count;

        private int _objId;

        private int _returnCoins;

        /// <summary>
        /// Each child is written as its own field-5 entry. A child's showItems are written
        /// recursively inside that entry.
        /// </summary>
        private readonly List<ShowItemInfo> _showItems = new List<ShowItemInfo>();

        private IExtension extensionObject;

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

        [ProtoMember(3, IsRequired = false, Name = "objId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int objId
        {
            get
            {
                return _objId;
            }
            set
            {
                _objId = value;
            }
        }

        [ProtoMember(4, IsRequired = false, Name = "returnCoins", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int returnCoins
        {
            get
            {
                return _returnCoins;
            }
            set
            {
                _returnCoins = value;
            }
        }

        [ProtoMember(5, Name = "showItems", DataFormat = DataFormat.Default)]
        public List<ShowItemInfo> showItems
        {
            get
            {
                return _showItems;
            }
        }

        /// <summary>
        /// Creates the extension store lazily, and only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
