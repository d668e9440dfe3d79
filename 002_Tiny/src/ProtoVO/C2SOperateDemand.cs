/*
 * Protobuf-net message holding four optional ints, tenantId, demandId, state and count at tags 1
 * to 4, all written as varints; unknown fields land in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SOperateDemand")]
    [Serializable]
    public class C2SOperateDemand : IExtensible
    {
        private int _tenantId;

        private int _demandId;

        private int _state;

        private int _count;

        private IExtension extensionObject;

        /// <summary>
        /// Each of the four properties skips writing when its value is 0, so a receiver sees 0 for
        /// both an explicit zero and an absent field.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "tenantId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int tenantId
        {
            get
            {
                return _tenantId;
            }
            set
            {
                _tenantId = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "demandId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int demandId
        {
            get
            {
                return _demandId;
            }
            set
            {
                _demandId = value;
            }
        }

        /// <summary>
        /// TwosComplement encoding means a negative state costs ten bytes on the wire, while values
        /// from 0 to 127 take one.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int state
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }

        [ProtoMember(4, IsRequired = false, Name = "count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int count
        {
            get
            {
                return _count;
            }
            set
            {
                _count = value;
            }
        }

        /// <summary>
        /// Hands protobuf-net the lazily created extension store; with createIfMissing false it
        /// returns null when nothing unknown was read.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
