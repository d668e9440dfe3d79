/*
 * Server-to-client message holding a single TradePersonnel as field 1, written as a nested message
 * even though the property name is plural. When the field is absent the property stays null, so
 * readers must check it. Unknown fields are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace ProtoVO {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CConvenePersonnel")]
    public class S2CConvenePersonnel : global::ProtoBuf.IExtensible {
        private TradePersonnel _tradePersonnels;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"tradePersonnels", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TradePersonnel tradePersonnels
        {
            get { return _tradePersonnels; }
            set { _tradePersonnels = value; }
        }

        public S2CConvenePersonnel() { }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
