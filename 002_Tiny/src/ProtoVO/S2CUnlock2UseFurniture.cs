/*
 * Protobuf reply pairing an optional ResultData at field 1 with an int furnitureId at field 2,
 * plus an extension store for unknown fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CUnlock2UseFurniture")]
    [Serializable]
    public class S2CUnlock2UseFurniture : IExtensible
    {
        /// <summary>
        /// A nested message with no default. It stays null when the sender leaves field 1 out.
        /// </summary>
        private ResultData _resultData = null;

        private int _furnitureId;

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

        /// <summary>
        /// An id of 0 equals the default, so it is not written and reads back as 0 either way.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "furnitureId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int furnitureId
        {
            get
            {
                return _furnitureId;
            }
            set
            {
                _furnitureId = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
