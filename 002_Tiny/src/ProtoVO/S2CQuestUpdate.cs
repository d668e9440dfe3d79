/*
 * Protobuf message whose only content is an optional ResultData at field 1, plus the extension
 * store for unknown fields.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CQuestUpdate")]
    [Serializable]
    public class S2CQuestUpdate : IExtensible
    {
        /// <summary>
        /// Has no default attribute. Null means field 1 was not sent, and nothing is written for
        /// it.
        /// </summary>
        private ResultData _resultData = null;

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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
