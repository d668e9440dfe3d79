/*
 * Protobuf message whose only payload is a repeated ShowItemInfo list at field 1. This is the same
 * item type the quest-complete message carries at field 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CShowItems")]
    [Serializable]
    public class S2CShowItems : IExtensible
    {
        /// <summary>
        /// Getter-only; deserialization adds to this instance.
        /// </summary>
        private readonly List<ShowItemInfo> _showItems = new List<ShowItemInfo>();

        private IExtension extensionObject;

        [ProtoMember(1, Name = "showItems", DataFormat = DataFormat.Default)]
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
