/*
 * A protobuf-net message with one varint field, roomId, numbered 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SRoomList")]
    [Serializable]
    public class C2SRoomList : IExtensible
    {
        private int _roomId;

        private IExtension extensionObject;

        /// <summary>
        /// A roomId of 0 is dropped as the default and reads back as 0, leaving an empty payload. A
        /// roomId of 2 serializes as 08 02.
        /// </summary>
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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
