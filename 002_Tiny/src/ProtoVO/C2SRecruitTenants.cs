/*
 * Field-less protobuf-net message; an instance encodes to zero bytes unless unknown fields were
 * captured into its extension store.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SRecruitTenants")]
    [Serializable]
    public class C2SRecruitTenants : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
