/*
 * Server-to-client message listing TradePoint entries as repeated field 1, each written as its own
 * nested message. The list exists from construction and has no setter, so decoding appends to it.
 * An empty list writes nothing and reads back empty, never null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CTradePoints")]
    public class S2CTradePoints : global::ProtoBuf.IExtensible {
        private global::ProtoBuf.IExtension extensionObject;

        public S2CTradePoints() { }

        private readonly global::System.Collections.Generic.List<TradePoint> _tradePoints = new global::System.Collections.Generic.List<TradePoint>();
        [global::ProtoBuf.ProtoMember(1, Name = @"tradePoints", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<TradePoint> tradePoints {
            get { return _tradePoints; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
