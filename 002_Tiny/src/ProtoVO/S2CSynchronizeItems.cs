/*
 * Protobuf-net message carrying a repeated list of GeneralItem entries at tag 1 and nothing else
 * besides retained unknown fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CSynchronizeItems")]
    [Serializable]
    public class S2CSynchronizeItems : IExtensible
    {
        private IExtension extensionObject;

        /// <summary>
        /// Never null; each GeneralItem decoded from the wire is appended here as its own
        /// length-delimited entry.
        /// </summary>
        private readonly List<GeneralItem> _generalItems = new List<GeneralItem>();

        [ProtoMember(1, Name = "generalItems", DataFormat = DataFormat.Default)]
        public List<GeneralItem> generalItems
        {
            get
            {
                return _generalItems;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
