/*
 * Protobuf-net message holding an id, a state and a repeated finishTaskId int list; it appears as
 * list elements in S2CActiveDevelop, S2CActiveStage and S2CDevelopList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "DevelopData")]
    [Serializable]
    public class DevelopData : IExtensible
    {
        private int _id;

        private int _state;

        /// <summary>
        /// Created once and exposed without a setter, so decoding into an existing instance adds to
        /// what is already there; clear it before reusing an instance.
        /// </summary>
        private readonly List<int> _finishTaskId = new List<int>();

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int state
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }

        /// <summary>
        /// Not packed: each value gets its own tag-3 header, so [4, 7] becomes two separate varint
        /// entries; an empty list writes nothing.
        /// </summary>
        [ProtoMember(3, Name = "finishTaskId", DataFormat = DataFormat.TwosComplement)]
        public List<int> finishTaskId
        {
            get
            {
                return _finishTaskId;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
