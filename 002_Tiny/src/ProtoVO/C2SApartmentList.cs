/*
 * A protobuf-net message with no fields, so it serializes to zero bytes; any unknown fields read
 * into it are kept in extensionObject.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SApartmentList")]
    [Serializable]
    public class C2SApartmentList : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
