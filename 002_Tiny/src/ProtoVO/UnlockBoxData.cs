/*
 * Protobuf-net message with four int fields: a box id, a box type, a column and an unlock time.
 * Each field is a TwosComplement varint, and a field is omitted when it equals its DefaultValue of
 * zero. A message whose fields are all zero therefore serializes to nothing but any stored
 * extension data. Unknown fields are kept through extensionObject.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "UnlockBoxData")]
    [Serializable]
    public class UnlockBoxData : IExtensible
    {
        private int _boxId;

        private int _boxTypeId;

        private int _boxColumn;

        private int _unlockTime;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "boxId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int boxId
        {
            get
            {
                return _boxId;
            }
            set
            {
                _boxId = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "boxTypeId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int boxTypeId
        {
            get
            {
                return _boxTypeId;
            }
            set
            {
                _boxTypeId = value;
            }
        }

        [ProtoMember(3, IsRequired = false, Name = "boxColumn", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int boxColumn
        {
            get
            {
                return _boxColumn;
            }
            set
            {
                _boxColumn = value;
            }
        }

        [ProtoMember(4, IsRequired = false, Name = "unlockTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int unlockTime
        {
            get
            {
                return _unlockTime;
            }
            set
            {
                _unlockTime = value;
            }
        }

        /// <summary>
        /// Lazily creates the extension store when createIfMissing is true, otherwise returns what
        /// exists.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
