/*
 * Protobuf envelope wrapping one PlayerInfo message at field 1, with the standard extension store
 * for fields it does not know.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CPlayerInfo")]
    [Serializable]
    public class S2CPlayerInfo : IExtensible
    {
        /// <summary>
        /// Stays null when the sender omitted field 1, so readers must check it before
        /// dereferencing.
        /// </summary>
        private PlayerInfo _playerInfo = null;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "playerInfo", DataFormat = DataFormat.Default)]
        public PlayerInfo playerInfo
        {
            get
            {
                return _playerInfo;
            }
            set
            {
                _playerInfo = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
