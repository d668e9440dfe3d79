/*
 * A fieldless protobuf-net message with an empty serialized form; unknown fields read in are
 * stored in extensionObject.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SUnlockBoxList")]
    [Serializable]
    public class C2SUnlockBoxList : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
