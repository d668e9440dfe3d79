/*
 * Protobuf reply carrying an optional ResultData at field 1 and an optional RoomInfo at field 2.
 * Each is null when not present on the wire.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CRoomSave")]
    [Serializable]
    public class S2CRoomSave : IExtensible
    {
        private ResultData _resultData = null;

        /// <summary>
        /// Uses the same RoomInfo type as the rooms list in the room-list message. Here it is a
        /// single optional entry rather than a repeated one.
        /// </summary>
        private RoomInfo _room = null;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "resultData", DataFormat = DataFormat.Default)]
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

        [ProtoMember(2, IsRequired = false, Name = "room", DataFormat = DataFormat.Default)]
        public RoomInfo room
        {
            get
            {
                return _room;
            }
            set
            {
                _room = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
