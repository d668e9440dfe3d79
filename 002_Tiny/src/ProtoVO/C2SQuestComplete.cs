/*
 * A protobuf-net message with four varint int fields: questId (1), answerId (2), rental (3) and
 * adTypeId (4). None is required and each carries DefaultValue(0), so zeros are skipped when
 * writing and absent fields read back as 0. Wire compatibility rests on those field numbers, not
 * on property names or order.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SQuestComplete")]
    [Serializable]
    public class C2SQuestComplete : IExtensible
    {
        private int _questId;

        private int _answerId;

        private int _rental;

        private int _adTypeId;

        private IExtension extensionObject;

        /// <summary>
        /// A questId of 5 with every other field at 0 serializes to just 08 05.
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
        /// Field 2 uses tag byte 0x10, and an answerId of 0 is not written.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "answerId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int answerId
        {
            get
            {
                return _answerId;
            }
            set
            {
                _answerId = value;
            }
        }

        /// <summary>
        /// Field 3 uses tag byte 0x18. A negative rental is sign-extended to ten varint bytes.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "rental", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int rental
        {
            get
            {
                return _rental;
            }
            set
            {
                _rental = value;
            }
        }

        /// <summary>
        /// Field 4 is written as a varint under tag byte 0x20.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = "adTypeId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int adTypeId
        {
            get
            {
                return _adTypeId;
            }
            set
            {
                _adTypeId = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
