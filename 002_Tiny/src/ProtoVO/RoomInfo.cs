/*
 * Describes one room: its roomId and cost as ints, plus repeated RoomFurniture entries at tag 3
 * and repeated RoomPaint entries at tag 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "RoomInfo")]
    [Serializable]
    public class RoomInfo : IExtensible
    {
        private int _roomId;

        private int _cost;

        /// <summary>
        /// Both lists are readonly and exposed without setters, so protobuf-net fills them by
        /// adding to the instances created here. Merging data into an existing RoomInfo appends to
        /// what the lists already hold instead of replacing it.
        /// </summary>
        private readonly List<RoomFurniture> _furnitures = new List<RoomFurniture>();

        private readonly List<RoomPaint> _paints = new List<RoomPaint>();

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "roomId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int roomId
        {
            get
            {
                return _roomId;
            }
            set
            {
                _roomId = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "cost", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int cost
        {
            get
            {
                return _cost;
            }
            set
            {
                _cost = value;
            }
        }

        /// <summary>
        /// An empty list writes nothing, so an empty furnitures list and one that was never sent
        /// both read back as an empty list.
        /// </summary>
        [ProtoMember(3, Name = "furnitures", DataFormat = DataFormat.Default)]
        public List<RoomFurniture> furnitures
        {
            get
            {
                return _furnitures;
            }
        }

        [ProtoMember(4, Name = "paints", DataFormat = DataFormat.Default)]
        public List<RoomPaint> paints
        {
            get
            {
                return _paints;
            }
        }

        /// <summary>
        /// Keeps unmapped fields for a later rewrite.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
