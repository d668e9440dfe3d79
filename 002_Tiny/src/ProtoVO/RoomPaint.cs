/*
 * Records a painted element by eId and typeId, plus a repeated int list paintIds at tag 3. Entries
 * of RoomInfo.paints use this type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "RoomPaint")]
    [Serializable]
    public class RoomPaint : IExtensible
    {
        private int _eId;

        private int _typeId;

        /// <summary>
        /// Created with the object and never replaced, so readers get an empty list, not null, when
        /// no ids arrive.
        /// </summary>
        private readonly List<int> _paintIds = new List<int>();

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

        /// <summary>
        /// IsPacked is not set, so each id is written as its own tagged varint. For ids 3, 7 and 12
        /// that is three separate field entries, read back in the same order.
        /// </summary>
        [ProtoMember(3, Name = "paintIds", DataFormat = DataFormat.TwosComplement)]
        public List<int> paintIds
        {
            get
            {
                return _paintIds;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
