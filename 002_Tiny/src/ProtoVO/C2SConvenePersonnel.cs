/*
 * Client-to-server message naming a personnel id (field 1) and an integer operation code (field
 * 2). Both are varints and are left off the wire when zero.
 */
using System;
using ProtoBuf;

namespace ProtoVO {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SConvenePersonnel")]
    public class C2SConvenePersonnel : global::ProtoBuf.IExtensible {
        private int _personnelId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"personnelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int personnelId {
            get { return _personnelId; }
            set { _personnelId = value; }
        }
        private int _operation;
        /// <summary>
        /// The valid operation codes are not defined here. A zero operation is never written, so
        /// the receiver sees it as unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"operation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int operation
        {
            get { return _operation; }
            set { _operation = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Keeps fields the contract does not declare, so they survive a read and rewrite. Storage
        /// is created only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
