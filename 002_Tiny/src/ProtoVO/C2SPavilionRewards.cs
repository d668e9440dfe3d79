/*
 * A protobuf-net message holding one varint field, id, at number 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SPavilionRewards")]
    [Serializable]
    public class C2SPavilionRewards : IExtensible
    {
        private int _id;

        private IExtension extensionObject;

        /// <summary>
        /// Zero is omitted as the default, so an id of 0 arrives as an empty message and reads back
        /// as 0. An id of 7 encodes as 08 07.
        /// </summary>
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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
