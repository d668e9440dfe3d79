/*
 * Protobuf message whose only payload is a long chargeTime at field 1. Unknown fields are kept in
 * the extension store.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CPavilionTicketsCharge")]
    [Serializable]
    public class S2CPavilionTicketsCharge : IExtensible
    {
        private long _chargeTime;

        private IExtension extensionObject;

        /// <summary>
        /// A varint long. A value of 0L matches the default, so it is not written and a reader
        /// cannot tell it from an absent field.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "chargeTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public long chargeTime
        {
            get
            {
                return _chargeTime;
            }
            set
            {
                _chargeTime = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
