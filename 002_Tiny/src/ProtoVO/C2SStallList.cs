/*
 * A protobuf-net message without members that serializes to nothing; extensionObject carries
 * unknown fields through a round trip.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SStallList")]
    [Serializable]
    public class C2SStallList : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
