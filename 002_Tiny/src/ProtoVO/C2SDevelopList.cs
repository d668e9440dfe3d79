/*
 * Protobuf-net message with no fields of its own; it serializes to an empty body apart from any
 * retained unknown fields.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SDevelopList")]
    [Serializable]
    public class C2SDevelopList : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
