/*
 * Protobuf message carrying a repeated list of UnlockBoxData messages at field 1, with unknown
 * fields kept in the extension store.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CUnlockBoxList")]
    [Serializable]
    public class S2CUnlockBoxList : IExtensible
    {
        /// <summary>
        /// Getter-only. Reading a payload appends entries to this existing list, so reusing an
        /// instance accumulates them.
        /// </summary>
        private readonly List<UnlockBoxData> _boxList = new List<UnlockBoxData>();

        private IExtension extensionObject;

        [ProtoMember(1, Name = "boxList", DataFormat = DataFormat.Default)]
        public List<UnlockBoxData> boxList
        {
            get
            {
                return _boxList;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
