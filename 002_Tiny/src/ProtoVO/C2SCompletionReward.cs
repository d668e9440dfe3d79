/*
 * Client-to-server message with one integer, the trade point id, as a varint. It travels as field
 * number 2, not 1, so the peer's schema must use tag 2 for the value to be read. A zero id is left
 * off the wire.
 */
using System;
using ProtoBuf;

namespace ProtoVO {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SCompletionReward")]
    public class C2SCompletionReward : global::ProtoBuf.IExtensible {
        private int _tradePointId;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"tradePointId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int tradePointId
        {
            get { return _tradePointId; }
            set { _tradePointId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
