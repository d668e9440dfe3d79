/*
 * A fieldless protobuf-net message that writes an empty payload and keeps any unknown incoming
 * fields in extensionObject.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SQuestRefreshAnswer")]
    [Serializable]
    public class C2SQuestRefreshAnswer : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
