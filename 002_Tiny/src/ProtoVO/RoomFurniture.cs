/*
 * Places one piece of furniture in a room and is listed in RoomInfo.furnitures. eId and typeId are
 * varint ints, while posX, posY, posZ and rotY are floats written in fixed four-byte form. Every
 * field defaults to zero and is skipped when zero. An item at the origin with no rotation is
 * therefore written as its two ids alone, and one with both ids also 0 writes nothing.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "RoomFurniture")]
    [Serializable]
    public class RoomFurniture : IExtensible
    {
        private int _eId;

        private int _typeId;

        /// <summary>
        /// FixedSize puts each float on the wire as fixed32, always four bytes whatever the value,
        /// so 0.5 and 12345.6 cost the same.
        /// </summary>
        private float _posX;

        private float _posY;

        private float _posZ;

        /// <summary>
        /// Only one rotation component is kept; the other two axes have no field and read back as
        /// nothing at all.
        /// </summary>
        private float _rotY;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "eId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int eId
        {
            get
            {
                return _eId;
            }
            set
            {
                _eId = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "typeId", DataFormat = DataFormat.TwosComplement)]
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

        [ProtoMember(3, IsRequired = false, Name = "posX", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float posX
        {
            get
            {
                return _posX;
            }
            set
            {
                _posX = value;
            }
        }

        [ProtoMember(4, IsRequired = false, Name = "posY", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float posY
        {
            get
            {
                return _posY;
            }
            set
            {
                _posY = value;
            }
        }

        [ProtoMember(5, IsRequired = false, Name = "posZ", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float posZ
        {
            get
            {
                return _posZ;
            }
            set
            {
                _posZ = value;
            }
        }

        [ProtoMember(6, IsRequired = false, Name = "rotY", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float rotY
        {
            get
            {
                return _rotY;
            }
            set
            {
                _rotY = value;
            }
        }

        /// <summary>
        /// Retains any fields from the sender that this class does not map.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
