/*
 * protobuf-net message carrying an ad type (field 1) and a times count (field 2) as 32-bit ints,
 * with a store for undeclared fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SAdSaveTimes")]
    [Serializable]
    public class C2SAdSaveTimes : IExtensible
    {
        private int _advertisingType;

        private int _times;

        private IExtension extensionObject;

        /// <summary>
        /// Under TwosComplement varint encoding, a negative type takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "advertisingType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int advertisingType
        {
            get
            {
                return _advertisingType;
            }
            set
            {
                _advertisingType = value;
            }
        }

        /// <summary>
        /// A times value of 0 is omitted and reads back as 0, so 0 and an absent field decode
        /// alike.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "times", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int times
        {
            get
            {
                return _times;
            }
            set
            {
                _times = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
