/*
 * A protobuf-net message pairing an int questId (field 1) with an opaque byte array, data (field
 * 2).
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SQuestUpdate")]
    [Serializable]
    public class C2SQuestUpdate : IExtensible
    {
        private int _questId;

        private byte[] _data = null;

        private IExtension extensionObject;

        /// <summary>
        /// questId is omitted when 0, like the other DefaultValue(0) varints.
        /// </summary>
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

        /// <summary>
        /// data has no DefaultValue. A null array is not written and stays null after reading. A
        /// non-null array is sent as length-prefixed raw bytes, so {1, 2} becomes 12 02 01 02.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "data", DataFormat = DataFormat.Default)]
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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
