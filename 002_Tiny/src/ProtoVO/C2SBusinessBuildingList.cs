/*
 * A protobuf-net message without fields that writes zero bytes; extensionObject holds any
 * unrecognised fields met while reading.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SBusinessBuildingList")]
    [Serializable]
    public class C2SBusinessBuildingList : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
