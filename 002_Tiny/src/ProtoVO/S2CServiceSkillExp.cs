/*
 * Protobuf-net message holding a nested resultData at tag 1, a nested serviceData at tag 2 and a
 * bool upLv at tag 3; unknown fields are kept in the extension store.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CServiceSkillExp")]
    [Serializable]
    public class S2CServiceSkillExp : IExtensible
    {
        private ResultData _resultData;

        private ServiceData _serviceData;

        private bool _upLv;

        private IExtension extensionObject;

        /// <summary>
        /// Both nested fields work alike: a null value is not serialized, and a message without the
        /// tag leaves the property null after decoding.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "resultData", DataFormat = DataFormat.Default)]
        [DefaultValue((string)null)]
        public ResultData resultData
        {
            get
            {
                return _resultData;
            }
            set
            {
                _resultData = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "serviceData", DataFormat = DataFormat.Default)]
        [DefaultValue((string)null)]
        public ServiceData serviceData
        {
            get
            {
                return _serviceData;
            }
            set
            {
                _serviceData = value;
            }
        }

        /// <summary>
        /// Encoded as a one-byte varint when true; false equals the default and is omitted, so an
        /// absent field reads as false.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "upLv", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool upLv
        {
            get
            {
                return _upLv;
            }
            set
            {
                _upLv = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
