/*
 * Client-to-server message holding a repeated list of TenantInfo entries as field 1. The list is
 * created once and has no setter, so callers fill it with Add and protobuf-net appends decoded
 * items to it. An empty list writes nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SResetTenant")]
    public class C2SResetTenant : global::ProtoBuf.IExtensible {
        private global::ProtoBuf.IExtension extensionObject;

        public C2SResetTenant() { }

        private readonly global::System.Collections.Generic.List<TenantInfo> _tenantInfos = new global::System.Collections.Generic.List<TenantInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"tenantInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<TenantInfo> tenantInfos {
            get { return _tenantInfos; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
