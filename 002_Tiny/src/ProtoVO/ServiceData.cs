/*
 * Protobuf message for one entry of the active service list, with three optional ints (serviceId,
 * proficiency and lvId) at fields 1 to 3. Each is varint-encoded and left out when written if it
 * equals 0, so a reader sees 0 for both an explicit zero and a missing field.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "ServiceData")]
    [Serializable]
    public class ServiceData : IExtensible
    {
        private int _serviceId;

        private int _proficiency;

        private int _lvId;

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
        /// A plain varint, so negative values cost ten bytes on the wire.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "proficiency", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int proficiency
        {
            get
            {
                return _proficiency;
            }
            set
            {
                _proficiency = value;
            }
        }

        [ProtoMember(3, IsRequired = false, Name = "lvId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int lvId
        {
            get
            {
                return _lvId;
            }
            set
            {
                _lvId = value;
            }
        }

        /// <summary>
        /// The extension object is created only when createIfMissing is true and no store exists
        /// yet.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
