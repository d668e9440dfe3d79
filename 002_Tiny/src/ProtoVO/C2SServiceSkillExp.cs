/*
 * Protobuf-net message pairing serviceId at tag 1 with addProficiency at tag 2, both optional
 * varint ints whose zero defaults are omitted from the encoded bytes.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SServiceSkillExp")]
    [Serializable]
    public class C2SServiceSkillExp : IExtensible
    {
        private int _serviceId;

        private int _addProficiency;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "serviceId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int serviceId
        {
            get
            {
                return _serviceId;
            }
            set
            {
                _serviceId = value;
            }
        }

        /// <summary>
        /// A negative addProficiency still round-trips, since the field is a signed varint, but
        /// costs ten bytes; 0 is dropped when writing and reads back as 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "addProficiency", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int addProficiency
        {
            get
            {
                return _addProficiency;
            }
            set
            {
                _addProficiency = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
