/*
 * protobuf-net message pairing an ad type (field 1) with a watch count (field 2), plus a store for
 * undeclared fields read from the wire.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "AdInfo")]
    [Serializable]
    public class AdInfo : IExtensible
    {
        private int _advertisingType;

        private int _watchTimes;

        private IExtension extensionObject;

        /// <summary>
        /// Not required and defaulting to 0, so a type of 0 is not written and an absent field
        /// reads as 0.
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
        /// TwosComplement is a plain varint: a count of 3 takes one byte, while a negative value
        /// takes ten.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "watchTimes", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int watchTimes
        {
            get
            {
                return _watchTimes;
            }
            set
            {
                _watchTimes = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
