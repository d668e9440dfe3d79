/*
 * protobuf-net message for a business building: its building id (field 1) and level id (field 2).
 * It adds a store that keeps undeclared fields through a read and re-write.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "BusinessBuildingData")]
    [Serializable]
    public class BusinessBuildingData : IExtensible
    {
        private int _buildingId;

        private int _lvId;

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

        /// <summary>
        /// A level id of 0 is not written. A level id of 1 is written as one key byte and one value
        /// byte.
        /// </summary>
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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
