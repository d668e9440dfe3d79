/*
 * protobuf-net message for a box in the bag: its own id (field 1) and its type id (field 2), both
 * 32-bit ints, plus a store for undeclared fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "BagBoxData")]
    [Serializable]
    public class BagBoxData : IExtensible
    {
        private int _boxId;

        private int _boxTypeId;

        private IExtension extensionObject;

        /// <summary>
        /// Not required and defaulting to 0, so a box id of 0 is left out of the output and a
        /// missing field reads as 0.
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

        [ProtoMember(2, IsRequired = false, Name = "boxTypeId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int boxTypeId
        {
            get
            {
                return _boxTypeId;
            }
            set
            {
                _boxTypeId = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
