/*
 * Protobuf reply holding an int reconnectResult at field 1 and a reconnectKey string at field 2.
 * Unknown fields are kept in the extension store.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CReconnect")]
    [Serializable]
    public class S2CReconnect : IExtensible
    {
        private int _reconnectResult;

        /// <summary>
        /// Starts as "" to match DefaultValue(""). An empty key is therefore not written, and an
        /// absent key reads back as "" on a fresh instance.
        /// </summary>
        private string _reconnectKey = "";

        private IExtension extensionObject;

        /// <summary>
        /// A result of 0 is the default and is dropped when written.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "reconnectResult", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int reconnectResult
        {
            get
            {
                return _reconnectResult;
            }
            set
            {
                _reconnectResult = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "reconnectKey", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string reconnectKey
        {
            get
            {
                return _reconnectKey;
            }
            set
            {
                _reconnectKey = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
