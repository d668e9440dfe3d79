/*
 * Protobuf message carrying one int, serverTime, at field 1, with an extension store for unknown
 * fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CHeartbeat")]
    [Serializable]
    public class S2CHeartbeat : IExtensible
    {
        private int _serverTime;

        private IExtension extensionObject;

        /// <summary>
        /// Limited to the signed 32-bit range. A time of 0 matches the default, so it is not
        /// written and reads back the same as an absent field.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "serverTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int serverTime
        {
            get
            {
                return _serverTime;
            }
            set
            {
                _serverTime = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
