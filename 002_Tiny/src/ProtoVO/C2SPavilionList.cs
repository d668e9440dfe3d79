/*
 * An empty protobuf-net message: nothing is written for it, and unknown fields read in are
 * retained via extensionObject.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SPavilionList")]
    [Serializable]
    public class C2SPavilionList : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
