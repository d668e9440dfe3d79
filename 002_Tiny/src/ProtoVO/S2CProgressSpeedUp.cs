/*
 * Server-to-client message with one TradePoint as field 1, written as a nested length-prefixed
 * message. When the field is missing the property stays null, so code reading it must check for
 * null first.
 */
using System;
using ProtoBuf;

namespace ProtoVO {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CProgressSpeedUp")]
    public class S2CProgressSpeedUp : global::ProtoBuf.IExtensible {
        private TradePoint _tradePoint;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"tradePoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TradePoint tradePoint
        {
            get { return _tradePoint; }
            set { _tradePoint = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
