/*
 * Client-to-server message pairing a trade point id (field 1) with an ad type id (field 2). Both
 * are plain varints and are left off the wire when zero.
 */
using System;
using ProtoBuf;

namespace ProtoVO {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SProgressSpeedUp")]
    public class C2SProgressSpeedUp : global::ProtoBuf.IExtensible {
        private int _tradePointId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"tradePointId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int tradePointId
        {
            get { return _tradePointId; }
            set { _tradePointId = value; }
        }
        private int _adTypeId;
        /// <summary>
        /// A zero ad type id is not sent, so the receiver cannot tell 0 from a missing field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"adTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int adTypeId
        {
            get { return _adTypeId; }
            set { _adTypeId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Lazily created store for unknown fields that were read from the wire.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
