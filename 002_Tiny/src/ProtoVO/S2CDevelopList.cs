/*
 * Protobuf-net message holding a repeated DevelopData list at tag 1 and a repeated int list
 * developStageList at tag 2, both prebuilt and never null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CDevelopList")]
    [Serializable]
    public class S2CDevelopList : IExtensible
    {
        private IExtension extensionObject;

        private readonly List<DevelopData> _developDataList = new List<DevelopData>();

        private readonly List<int> _developStageList = new List<int>();

        [ProtoMember(1, Name = "developDataList", DataFormat = DataFormat.Default)]
        public List<DevelopData> developDataList
        {
            get
            {
                return _developDataList;
            }
        }

        /// <summary>
        /// Written unpacked, one tag-2 varint per element; an empty list emits nothing and decodes
        /// to an empty list, not null.
        /// </summary>
        [ProtoMember(2, Name = "developStageList", DataFormat = DataFormat.TwosComplement)]
        public List<int> developStageList
        {
            get
            {
                return _developStageList;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
