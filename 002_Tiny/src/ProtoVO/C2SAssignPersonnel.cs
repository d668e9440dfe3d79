/*
 * Client-to-server protobuf-net message with three integers as fields 1 to 3: a personnel id, a
 * trade point id and an add-or-remove value. Each is a plain varint, so a small non-negative value
 * takes one byte and a negative value takes ten.
 */
using System;
using ProtoBuf;

namespace ProtoVO {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SAssignPersonnel")]
    public class C2SAssignPersonnel : global::ProtoBuf.IExtensible {
        private int _personnelId;

        /// <summary>
        /// DefaultValue matches default(int), so protobuf-net does not write a zero. A reader that
        /// sees no field 1 keeps 0, so id 0 and an absent id look the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"personnelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int personnelId
        {
            get { return _personnelId; }
            set { _personnelId = value; }
        }
        private int _tradePointId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"tradePointId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int tradePointId
        {
            get { return _tradePointId; }
            set { _tradePointId = value; }
        }
        private int _addOrRemove;
        /// <summary>
        /// Only the integer is sent. Which values mean add and which mean remove is not fixed in
        /// this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"addOrRemove", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int addOrRemove
        {
            get { return _addOrRemove; }
            set { _addOrRemove = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
