/*
 * A protobuf-net message carrying a 64-bit playerId (field 1) and a string reconnectKey (field 2).
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SReconnect")]
    [Serializable]
    public class C2SReconnect : IExtensible
    {
        private long _playerId;

        private string _reconnectKey = "";

        private IExtension extensionObject;

        /// <summary>
        /// DefaultValue is 0L, so it matches the long type. A playerId of 0 is skipped, and any
        /// positive id uses a varint of at most nine bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "playerId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public long playerId
        {
            get
            {
                return _playerId;
            }
            set
            {
                _playerId = value;
            }
        }

        /// <summary>
        /// reconnectKey starts as "" and is skipped while empty. Otherwise it is written as
        /// length-prefixed UTF-8 under tag byte 0x12.
        /// </summary>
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
