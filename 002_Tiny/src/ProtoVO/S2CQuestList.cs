/*
 * Protobuf message listing QuestData entries at field 1 alongside an int refreshNum at field 2,
 * plus an extension store for unrecognised fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CQuestList")]
    [Serializable]
    public class S2CQuestList : IExtensible
    {
        /// <summary>
        /// Getter-only list that the serializer fills in place rather than replacing. An empty list
        /// writes no entries.
        /// </summary>
        private readonly List<QuestData> _questList = new List<QuestData>();

        private int _refreshNum;

        private IExtension extensionObject;

        [ProtoMember(1, Name = "questList", DataFormat = DataFormat.Default)]
        public List<QuestData> questList
        {
            get
            {
                return _questList;
            }
        }

        /// <summary>
        /// Zero is the declared default, so a count of 0 is not written and reads back as 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "refreshNum", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int refreshNum
        {
            get
            {
                return _refreshNum;
            }
            set
            {
                _refreshNum = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
