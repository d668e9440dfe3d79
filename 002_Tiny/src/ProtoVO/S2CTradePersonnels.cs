/*
 * Server-to-client message listing TradePersonnel entries as repeated field 1, each written as its
 * own nested message. The list is allocated at construction and has no setter, so it is never
 * null. An empty list means no entries were received.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CTradePersonnels")]
    public class S2CTradePersonnels : global::ProtoBuf.IExtensible {
        private global::ProtoBuf.IExtension extensionObject;

        public S2CTradePersonnels() { }

        private readonly global::System.Collections.Generic.List<TradePersonnel> _tradePersonnels = new global::System.Collections.Generic.List<TradePersonnel>();
        [global::ProtoBuf.ProtoMember(1, Name = @"tradePersonnels", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<TradePersonnel> tradePersonnels {
            get { return _tradePersonnels; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
