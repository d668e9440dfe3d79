/*
 * Protobuf message reporting two ints, vitality at field 1 and lastRecoveryTime at field 2. Both
 * are varint-encoded and optional.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CRecoverVitality")]
    [Serializable]
    public class S2CRecoverVitality : IExtensible
    {
        private int _vitality;

        /// <summary>
        /// An int rather than a long, unlike the chargeTime fields in the pavilion messages, so it
        /// is limited to the signed 32-bit range.
        /// </summary>
        private int _lastRecoveryTime;

        private IExtension extensionObject;

        /// <summary>
        /// A vitality of 0 equals the default and is not written, so a reader cannot tell zero from
        /// an absent field.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "vitality", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int vitality
        {
            get
            {
                return _vitality;
            }
            set
            {
                _vitality = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "lastRecoveryTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int lastRecoveryTime
        {
            get
            {
                return _lastRecoveryTime;
            }
            set
            {
                _lastRecoveryTime = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
