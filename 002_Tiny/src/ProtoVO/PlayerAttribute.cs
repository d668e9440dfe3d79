/*
 * Pairs a string attributeName at tag 1 with a long value at tag 2 as one protobuf-net message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "PlayerAttribute")]
    [Serializable]
    public class PlayerAttribute : IExtensible
    {
        /// <summary>
        /// Starts as the empty string to match DefaultValue(""), so an unset name is not written
        /// and reads back as empty rather than null.
        /// </summary>
        private string _attributeName = "";

        private long _value;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "attributeName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string attributeName
        {
            get
            {
                return _attributeName;
            }
            set
            {
                _attributeName = value;
            }
        }

        /// <summary>
        /// TwosComplement applies no zigzag step, so a negative value such as -1 takes ten bytes on
        /// the wire while small positive values take one or two.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public long value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
