/*
 * A fieldless protobuf-net message that serializes to an empty payload; unknown incoming fields
 * survive a round trip through extensionObject.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SBagBoxList")]
    [Serializable]
    public class C2SBagBoxList : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
