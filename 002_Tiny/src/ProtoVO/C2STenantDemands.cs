/*
 * Protobuf-net message with an empty field set; only unknown fields kept in extensionObject, if
 * any, are written back out.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2STenantDemands")]
    [Serializable]
    public class C2STenantDemands : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
