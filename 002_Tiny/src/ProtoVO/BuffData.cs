/*
 * Describes a protobuf message that carries one buff record: two integer ids, a list of sub-object
 * ids and three integer effect fields. protobuf-net reads and writes the public properties by
 * their ProtoMember tag numbers, and the private fields only back them. Fields arriving with tags
 * this class does not declare are kept in the extension object so they can be written back out.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BuffData")]
    public class BuffData : global::ProtoBuf.IExtensible
    {
        
        private int _buffId;
        /// <summary>
        /// Tags 1, 2, 4, 5 and 6 are plain varints, and each is left out when it equals the
        /// DefaultValue of 0. A missing field reads back as 0, so a sent 0 and an absent field look
        /// the same, while a negative value costs ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"buffId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buffId
        {
            get { return _buffId; }
            set { _buffId = value; }
        }

        private int _objectId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        /// <summary>
        /// The list is created once and has no setter, so it is never null. protobuf-net adds
        /// decoded items into this same instance, and an empty list writes nothing for tag 3.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _subObjectId = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// ZigZag keeps small negative ids short on the wire: -1 encodes as 1 and 1 as 2. This
        /// format is part of the wire contract, so both sides must use it for tag 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"subObjectId", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public global::System.Collections.Generic.List<int> subObjectId
        {
            get { return _subObjectId; }
        }

        private int _effectType;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"effectType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int effectType
        {
            get { return _effectType; }
            set { _effectType = value; }
        }

        private int _additionType;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"additionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int additionType
        {
            get { return _additionType; }
            set { _additionType = value; }
        }

        private int _additionVal;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"additionVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int additionVal
        {
            get { return _additionVal; }
            set { _additionVal = value; }
        }
        
        /// <summary>
        /// This is allocated by Extensible.GetExtensionObject only when createIfMissing is true,
        /// and it stays null for messages with no unknown fields.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
