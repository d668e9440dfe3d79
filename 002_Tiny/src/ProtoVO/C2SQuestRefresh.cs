/*
 * A protobuf-net message with a single varint field, questId, numbered 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SQuestRefresh")]
    [Serializable]
    public class C2SQuestRefresh : IExtensible
    {
        private int _questId;

        private IExtension extensionObject;

        /// <summary>
        /// A questId of 0 is skipped as the default, leaving an empty payload, and an absent field
        /// reads back as 0. A questId of 129 encodes as 08 81 01.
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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
