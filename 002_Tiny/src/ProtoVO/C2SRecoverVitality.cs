/*
 * A protobuf-net message with no fields, so its serialized form is empty; extensionObject keeps
 * unknown fields on read.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SRecoverVitality")]
    [Serializable]
    public class C2SRecoverVitality : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
