/*
 * An empty protobuf-net message: zero bytes on the wire, with unrecognised fields kept in
 * extensionObject.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SServiceInfoList")]
    [Serializable]
    public class C2SServiceInfoList : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
