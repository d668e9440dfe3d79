/*
 * Identifies a grid slot of a stall by stallId and gridIndex and gives its state, all as varint
 * ints. It may also carry a GeneralItem in gainFurniture at tag 4.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CBuyGoods")]
    [Serializable]
    public class S2CBuyGoods : IExtensible
    {
        private int _stallId;

        /// <summary>
        /// gridIndex 0 is the declared default and is not written. A slot at index 0 and a message
        /// without gridIndex both read back as 0.
        /// </summary>
        private int _gridIndex;

        private int _state;

        /// <summary>
        /// Null unless the sender includes tag 4, so check gainFurniture before use.
        /// </summary>
        private GeneralItem _gainFurniture = null;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "stallId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int stallId
        {
            get
            {
                return _stallId;
            }
            set
            {
                _stallId = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "gridIndex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int gridIndex
        {
            get
            {
                return _gridIndex;
            }
            set
            {
                _gridIndex = value;
            }
        }

        [ProtoMember(3, IsRequired = false, Name = "state", DataFormat = DataFormat.TwosComplement)]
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

        [ProtoMember(4, IsRequired = false, Name = "gainFurniture", DataFormat = DataFormat.Default)]
        public GeneralItem gainFurniture
        {
            get
            {
                return _gainFurniture;
            }
            set
            {
                _gainFurniture = value;
            }
        }

        /// <summary>
        /// Preserves fields with tags this class does not declare.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
