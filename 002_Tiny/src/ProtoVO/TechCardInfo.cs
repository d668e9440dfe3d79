/*
 * Protobuf-net message for a card, made of three int fields and an optional nested BuffData
 * message. The int fields are TwosComplement varints and are omitted from the output when they
 * equal zero. buffData is left out when it is null and stays null after reading if the field is
 * absent. Unknown fields are kept in extensionObject, so they survive a read and a rewrite.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "TechCardInfo")]
    [Serializable]
    public class TechCardInfo : IExtensible
    {
        private int _cardId;

        private int _level;

        private int _currentNums;

        /// <summary>
        /// Null means no field 4 on the wire.
        /// </summary>
        private BuffData _buffData = null;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "cardId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int cardId
        {
            get
            {
                return _cardId;
            }
            set
            {
                _cardId = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        [ProtoMember(3, IsRequired = false, Name = "currentNums", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int currentNums
        {
            get
            {
                return _currentNums;
            }
            set
            {
                _currentNums = value;
            }
        }

        [ProtoMember(4, IsRequired = false, Name = "buffData", DataFormat = DataFormat.Default)]
        public BuffData buffData
        {
            get
            {
                return _buffData;
            }
            set
            {
                _buffData = value;
            }
        }

        /// <summary>
        /// Returns null until an extension is needed, unless createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
