/*
 * A protobuf-net message nesting one RoomInfo (field 1) and a repeated list of RoomItemInfo (field
 * 2), each written as a length-prefixed sub-message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SRoomSave")]
    [Serializable]
    public class C2SRoomSave : IExtensible
    {
        private RoomInfo _room = null;

        private readonly List<RoomItemInfo> _items = new List<RoomItemInfo>();

        private IExtension extensionObject;

        /// <summary>
        /// A null room is left out. There is no DefaultValue, so only null counts as unset.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "room", DataFormat = DataFormat.Default)]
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

        /// <summary>
        /// The list is read-only, so deserializing adds items to the existing instance, and callers
        /// fill it via items.Add rather than by assignment.
        /// </summary>
        [ProtoMember(2, Name = "items", DataFormat = DataFormat.Default)]
        public List<RoomItemInfo> items
        {
            get
            {
                return _items;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
