/*
 * Protobuf message whose single field is a repeated list of ints at field 1, each written as its
 * own tagged varint.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CUnlockedHouse")]
    [Serializable]
    public class S2CUnlockedHouse : IExtensible
    {
        private readonly List<int> _ownHouses = new List<int>();

        private IExtension extensionObject;

        /// <summary>
        /// Duplicates are kept as sent; the list does no de-duplication or reordering.
        /// </summary>
        [ProtoMember(1, Name = "ownHouses", DataFormat = DataFormat.TwosComplement)]
        public List<int> ownHouses
        {
            get
            {
                return _ownHouses;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
