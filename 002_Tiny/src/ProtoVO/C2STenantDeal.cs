/*
 * Protobuf message wrapping a single TenantInfo sub-message at tag 1.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2STenantDeal")]
    public class C2STenantDeal : global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// This starts null, and protobuf-net writes nothing for a null reference. On read it stays
        /// null unless tag 1 is present, so a decoded message may still hold null here.
        /// </summary>
        private TenantInfo _tenantInfo = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"tenantInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TenantInfo tenantInfo
        {
            get { return _tenantInfo; }
            set { _tenantInfo = value; }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
