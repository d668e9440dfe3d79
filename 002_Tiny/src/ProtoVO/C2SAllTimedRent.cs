/*
 * Client-to-server protobuf-net message with no fields, so serializing it gives an empty body. Any
 * unknown fields that are read are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace ProtoVO {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SAllTimedRent")]
    public class C2SAllTimedRent : global::ProtoBuf.IExtensible {
        private global::ProtoBuf.IExtension extensionObject;

        public C2SAllTimedRent() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
