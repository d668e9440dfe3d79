/*
 * Protobuf-net message holding a nested resultData, an id, and two repeated lists of DevelopData
 * and ShowItemInfo entries at tags 1 to 4; unknown fields are retained in the extension store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CActiveDevelop")]
    [Serializable]
    public class S2CActiveDevelop : IExtensible
    {
        private ResultData _resultData;

        private int _id;

        private IExtension extensionObject;

        /// <summary>
        /// Both lists are readonly and prebuilt, so they are never null; decoding appends each
        /// repeated element in wire order.
        /// </summary>
        private readonly List<DevelopData> _developDataList = new List<DevelopData>();

        private readonly List<ShowItemInfo> _showItems = new List<ShowItemInfo>();

        /// <summary>
        /// Null means absent: a null resultData is not written, and a message without tag 1 leaves
        /// the property null, so check it before dereferencing.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "resultData", DataFormat = DataFormat.Default)]
        [DefaultValue((string)null)]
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

        [ProtoMember(2, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        [ProtoMember(3, Name = "developDataList", DataFormat = DataFormat.Default)]
        public List<DevelopData> developDataList
        {
            get
            {
                return _developDataList;
            }
        }

        /// <summary>
        /// Each ShowItemInfo is written as its own length-delimited tag-4 entry; an empty list
        /// contributes no bytes.
        /// </summary>
        [ProtoMember(4, Name = "showItems", DataFormat = DataFormat.Default)]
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
