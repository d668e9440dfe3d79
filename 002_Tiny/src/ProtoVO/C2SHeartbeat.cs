/*
 * A protobuf-net message carrying a repeated int field, serverSequenceNO, numbered 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SHeartbeat")]
    [Serializable]
    public class C2SHeartbeat : IExtensible
    {
        private readonly List<int> _serverSequenceNO = new List<int>();

        private IExtension extensionObject;

        /// <summary>
        /// The list has no setter and no IsPacked, so deserializing appends into the existing list.
        /// Each element is written with its own tag, so [3, 7] becomes 08 03 08 07.
        /// </summary>
        [ProtoMember(1, Name = "serverSequenceNO", DataFormat = DataFormat.TwosComplement)]
        public List<int> serverSequenceNO
        {
            get
            {
                return _serverSequenceNO;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
