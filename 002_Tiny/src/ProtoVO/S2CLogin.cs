/*
 * Protobuf message that returns a result code together with player identity, reconnect and time
 * data, each as an optional field numbered 1 to 6. Fields equal to their declared defaults (0, 0L,
 * false or "") are skipped when written, so a reader cannot tell an explicit default from an
 * absent field. Unrecognised fields are kept in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CLogin")]
    [Serializable]
    public class S2CLogin : IExtensible
    {
        private int _result;

        private long _playerId;

        /// <summary>
        /// Starts as the empty string, matching DefaultValue(""), so an unset name on a fresh
        /// instance reads as "" rather than null.
        /// </summary>
        private string _name = "";

        private bool _newRole;

        private string _reconnectKey = "";

        private int _serverTime;

        private IExtension extensionObject;

        /// <summary>
        /// Values on the wire are identified by field number, not property name, so renumbering any
        /// of fields 1 to 6 breaks compatibility with existing peers.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "result", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
            }
        }

        /// <summary>
        /// A long in varint form, so ids above the int range survive. A value of 0L is treated as
        /// unset.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "playerId", DataFormat = DataFormat.TwosComplement)]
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

        [ProtoMember(3, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        [ProtoMember(4, IsRequired = false, Name = "newRole", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool newRole
        {
            get
            {
                return _newRole;
            }
            set
            {
                _newRole = value;
            }
        }

        [ProtoMember(5, IsRequired = false, Name = "reconnectKey", DataFormat = DataFormat.Default)]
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

        [ProtoMember(6, IsRequired = false, Name = "serverTime", DataFormat = DataFormat.TwosComplement)]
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
