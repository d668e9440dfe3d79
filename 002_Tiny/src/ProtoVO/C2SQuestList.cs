/*
 * A protobuf-net message with no members, serializing to zero bytes; unknown fields are preserved
 * in extensionObject.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SQuestList")]
    [Serializable]
    public class C2SQuestList : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
