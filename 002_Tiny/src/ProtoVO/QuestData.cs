/*
 * Describes one quest entry as a protobuf-net message: questId and typeId are ints, data is an
 * opaque byte payload and timestamp is a 32-bit int.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "QuestData")]
    [Serializable]
    public class QuestData : IExtensible
    {
        private int _questId;

        private int _typeId;

        /// <summary>
        /// Unlike the other fields, data starts as null and has no DefaultValue. A null array is
        /// not written, so a reader that got no tag 3 sees null and must check for it before use.
        /// </summary>
        private byte[] _data = null;

        private int _timestamp;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "questId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int questId
        {
            get
            {
                return _questId;
            }
            set
            {
                _questId = value;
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
        /// The bytes go out as a single length-prefixed field with no encoding of their own, so
        /// their layout is entirely up to the code that fills them.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "data", DataFormat = DataFormat.Default)]
        public byte[] data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        [ProtoMember(4, IsRequired = false, Name = "timestamp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                _timestamp = value;
            }
        }

        /// <summary>
        /// Holds fields with unknown tags so they survive a round trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
