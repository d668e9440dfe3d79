/*
 * Protobuf message pairing a ResultData at field 1 with a repeated list of ShowItemInfo at field
 * 2. Unknown fields go to the extension store.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CQuestComplete")]
    [Serializable]
    public class S2CQuestComplete : IExtensible
    {
        private ResultData _resultData = null;

        /// <summary>
        /// Read-only and created up front. Deserializing appends to this list, so reading a second
        /// payload into the same instance collects entries from both.
        /// </summary>
        private readonly List<ShowItemInfo> _showItems = new List<ShowItemInfo>();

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

        [ProtoMember(2, Name = "showItems", DataFormat = DataFormat.Default)]
        public List<ShowItemInfo> showItems
        {
            get
            {
                return _showItems;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
