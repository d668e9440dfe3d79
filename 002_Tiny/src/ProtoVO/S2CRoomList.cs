/*
 * Protobuf message returning repeated RoomInfo messages at field 1 and repeated ints at field 2.
 * Both are getter-only lists filled during reads.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CRoomList")]
    [Serializable]
    public class S2CRoomList : IExtensible
    {
        private readonly List<RoomInfo> _rooms = new List<RoomInfo>();

        private readonly List<int> _unlockFurnitures = new List<int>();

        private IExtension extensionObject;

        [ProtoMember(1, Name = "rooms", DataFormat = DataFormat.Default)]
        public List<RoomInfo> rooms
        {
            get
            {
                return _rooms;
            }
        }

        /// <summary>
        /// Not marked packed, so each int is written as its own tagged varint. For example, three
        /// ids cost three tag bytes plus their values.
        /// </summary>
        [ProtoMember(2, Name = "unlockFurnitures", DataFormat = DataFormat.TwosComplement)]
        public List<int> unlockFurnitures
        {
            get
            {
                return _unlockFurnitures;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
