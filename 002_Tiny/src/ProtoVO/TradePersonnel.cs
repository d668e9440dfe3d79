/*
 * Protobuf-net record for one personnel entry: an id (field 1) and a level (field 2), both
 * varints. It is the element type of the S2CTradePersonnels list and the single payload of
 * S2CConvenePersonnel.
 */
using System;
using ProtoBuf;

namespace ProtoVO {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TradePersonnel")]
    public class TradePersonnel : global::ProtoBuf.IExtensible {
        private int _personnelId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"personnelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int personnelId {
            get { return _personnelId; }
            set { _personnelId = value; }
        }
        private int _level;
        /// <summary>
        /// A level of 0 is not serialized, so a received entry without field 2 reads as level 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level {
            get { return _level; }
            set { _level = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
