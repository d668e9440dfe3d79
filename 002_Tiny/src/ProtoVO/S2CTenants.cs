/*
 * Protobuf message with two repeated fields: TenantInfo messages at field 1 and int values at
 * field 2. Both are getter-only lists that the serializer appends to.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CTenants")]
    [Serializable]
    public class S2CTenants : IExtensible
    {
        private readonly List<TenantInfo> _tenantInfos = new List<TenantInfo>();

        /// <summary>
        /// Unpacked varints, so each int carries its own field-2 tag. Negative values take ten
        /// bytes each.
        /// </summary>
        private readonly List<int> _attributeKeys = new List<int>();

        private IExtension extensionObject;

        [ProtoMember(1, Name = "tenantInfos", DataFormat = DataFormat.Default)]
        public List<TenantInfo> tenantInfos
        {
            get
            {
                return _tenantInfos;
            }
        }

        [ProtoMember(2, Name = "attributeKeys", DataFormat = DataFormat.TwosComplement)]
        public List<int> attributeKeys
        {
            get
            {
                return _attributeKeys;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
