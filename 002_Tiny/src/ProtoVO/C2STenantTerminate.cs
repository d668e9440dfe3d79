/*
 * Protobuf message of three integers (tenantId, houseId and position) at tags 1 to 3, each
 * varint-encoded and omitted when 0.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2STenantTerminate")]
    public class C2STenantTerminate : global::ProtoBuf.IExtensible
    {
        
        private int _tenantId;
        /// <summary>
        /// Because 0 is the default and is not written, a tenantId, houseId or position of 0 cannot
        /// be told apart from one that was never set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"tenantId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int tenantId
        {
            get { return _tenantId; }
            set { _tenantId = value; }
        }

        private int _houseId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"houseId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int houseId
        {
            get { return _houseId; }
            set { _houseId = value; }
        }

        private int _position;
        /// <summary>
        /// position uses TwosComplement, so a negative position costs ten bytes on the wire. The
        /// format is part of the contract, and both sides must use the same one for tag 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
