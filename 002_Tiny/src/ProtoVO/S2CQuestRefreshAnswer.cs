/*
 * Same layout as the quest-refresh message, with a ResultData at field 1 and a QuestData at field
 * 2, but registered under its own contract name.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CQuestRefreshAnswer")]
    [Serializable]
    public class S2CQuestRefreshAnswer : IExtensible
    {
        private ResultData _resultData = null;

        private QuestData _quest = null;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "resultData", DataFormat = DataFormat.Default)]
        public ResultData resultData
        {
            get
            {
                return _resultData;
            }
            set
            {
                _resultData = value;
            }
        }

        /// <summary>
        /// Nested message fields merge when read. If field 2 appears more than once, later
        /// occurrences are merged into the same QuestData rather than replacing it.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "quest", DataFormat = DataFormat.Default)]
        public QuestData quest
        {
            get
            {
                return _quest;
            }
            set
            {
                _quest = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
