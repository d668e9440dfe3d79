/*
 * protobuf-net message for an apartment. It holds a building id (field 1), a level id (field 2)
 * and the furniture as repeated FurnitureData messages (field 3), plus a store for undeclared
 * fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "ApartmentData")]
    [Serializable]
    public class ApartmentData : IExtensible
    {
        private int _buildingId;

        private int _lvId;

        /// <summary>
        /// Readonly and made at construction, so the list is never null. Decoding adds items to
        /// this list rather than replacing it.
        /// </summary>
        private readonly List<FurnitureData> _furnitureList = new List<FurnitureData>();

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "buildingId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int buildingId
        {
            get
            {
                return _buildingId;
            }
            set
            {
                _buildingId = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "lvId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int lvId
        {
            get
            {
                return _lvId;
            }
            set
            {
                _lvId = value;
            }
        }

        /// <summary>
        /// Each item is written as its own length-prefixed field 3 entry. An empty list writes
        /// nothing and reads back as empty.
        /// </summary>
        [ProtoMember(3, Name = "furnitureList", DataFormat = DataFormat.Default)]
        public List<FurnitureData> furnitureList
        {
            get
            {
                return _furnitureList;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
