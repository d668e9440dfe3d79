/*
 * Protobuf message pairing allRent (tag 1) with housrId (tag 2), both varint integers that are
 * omitted when 0.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SCollectRent")]
    public class C2SCollectRent : global::ProtoBuf.IExtensible
    {
        
        private int _allRent;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"allRent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int allRent
        {
            get { return _allRent; }
            set { _allRent = value; }
        }

        private int _housrId;
        /// <summary>
        /// Binary encoding identifies this member by tag 2 alone, so the Name string matters only
        /// where protobuf-net emits schema text. A peer matches this field by tag, not by spelling.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"housrId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int housrId
        {
            get { return _housrId; }
            set { _housrId = value; }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
