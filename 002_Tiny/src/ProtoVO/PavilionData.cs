/*
 * Carries an id and a state as a protobuf-net message, both ints at tags 1 and 2. Each is omitted
 * from the written bytes while it holds 0, so a reader cannot tell 0 from a field that was never
 * sent.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "PavilionData")]
    [Serializable]
    public class PavilionData : IExtensible
    {
        private int _id;

        private int _state;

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
        /// Gives protobuf-net a place to keep fields whose tags this class does not declare, so
        /// data from a peer with a wider schema survives a read and rewrite. The store is created
        /// only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
